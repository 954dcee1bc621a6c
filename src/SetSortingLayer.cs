/*
 * Applies the inspector-chosen sorting layer and order to this object's renderer at start.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour {
	
	
	public string sortingLayerName;
	public int sortingOrder;
	void Start () {

		renderer.sortingOrder = sortingOrder;
		renderer.sortingLayerName = sortingLayerName;
	}
	

}
