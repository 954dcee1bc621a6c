/*
 * Creates inactive copies of a prefab up front and hands them out on request. Each object handed
 * out is removed from the list, so the pool only shrinks, and once it is empty callers get fresh
 * instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolingScript : MonoBehaviour {

	public static PoolingScript current; 
	public GameObject pooledObject; 
	public List<GameObject> pooledObjects; 
	public int pooledAmount = 20; 
	public bool willGrow = true; 
	
	void Awake() {
		// Set in Awake so other scripts can reach the pool through current.
		current = this;
	}
	
	void Start() {
		pooledObjects = new List<GameObject>(); 
		for(int i = 0; i < pooledAmount; i++) {
			GameObject obj = (GameObject) Instantiate(pooledObject);
			obj.SetActive(false);
			pooledObjects.Add(obj); 
		}
	}
	
	/// <summary>
	/// Activates and removes the first inactive object in the list. With 20 preloaded, the 21st
	/// call finds none and returns a new copy that the pool does not track.
	/// </summary>
	public GameObject GetPooledObject() {
		
		for(int i = 0; i < pooledObjects.Count; i++) { 
			if (!pooledObjects[i].activeInHierarchy) { 
				GameObject temp = pooledObjects[i];
				temp.SetActive(true);
				pooledObjects.Remove(pooledObjects[i]); 
				return temp; 
				
			} 
		}
		GameObject obj = (GameObject)Instantiate(pooledObject);
		return obj;
	}
}
