/*
 * Applies the inspector-chosen sorting layer to this object's particle renderer.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour {
	
	
	public string sortingLayerName;

	void Start(){
		particleSystem.renderer.sortingLayerName = sortingLayerName;
	}
}
