/*
 * Calls four methods of a Java bridge class through Unity's Android wrappers. Two are static calls
 * on the class and two are instance calls on a newly constructed object. On each left mouse press
 * it logs all four results.
 */
using UnityEngine;

public class NativeBridge : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	public static string ReturnString() {
		AndroidJavaClass unityBridge
		               = new AndroidJavaClass("com.jalritra.catapult.Bridge");
		// Call static
		return unityBridge.CallStatic<string>("ReturnString");
	}
	public static int ReturnInt() {
		AndroidJavaClass unityBridge
		              = new AndroidJavaClass("com.jalritra.catapult.Bridge");
		
		return unityBridge.CallStatic<int>("ReturnInt");
	}
	public static string ReturnInstanceString() {
		// A new Java object is built on every call, so no instance state carries from one call to
		// the next.
		AndroidJavaObject unityBridge
		              = new AndroidJavaObject("com.jalritra.catapult.Bridge");
		
		return unityBridge.Call<string>("ReturnInstanceString");
	}
	public static int ReturnInstanceInt() {
		AndroidJavaObject unityBridge
		               = new AndroidJavaObject("com.jalritra.catapult.Bridge");
		
		return unityBridge.Call<int>("ReturnInstanceInt");
	}
	// Update is called once per frame
	void Update () {
		// Each left press makes four native calls in a row and sends every result to the log.
		if (Input.GetMouseButtonDown(0))
		{
			Debug.Log("Pressed left click.");
			
			Debug.Log("" + ReturnString());
			
			Debug.Log("" + ReturnInstanceString());
			
			Debug.Log("" + ReturnInt());
			
			Debug.Log("" + ReturnInstanceInt());
		}
	}
}
