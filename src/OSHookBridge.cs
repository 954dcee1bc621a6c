using UnityEngine;

public class OSHookBridge {
	public static void SendUnityMessage(string objectName, string methodName, string parametertext) {
		AndroidJavaClass unityBridge
		             = new AndroidJavaClass("com.jalritra.extension.Bridge");
		
		unityBridge.CallStatic("SendUnityMessage", objectName, methodName, parametertext);
	}
	
	public static void RateApp() {
		AndroidJavaClass unityBridge
		= new AndroidJavaClass("com.slingshot.bomber.Bridge");
		
		unityBridge.CallStatic("RateApp");
	}


	public static void OpenTwitter() {
		AndroidJavaClass unityBridge
		= new AndroidJavaClass("com.slingshot.bomber.Bridge");
		
		unityBridge.CallStatic("OpenTwitter");

	}

	public static void OpenGooglePlus() {
		AndroidJavaClass unityBridge
		= new AndroidJavaClass("com.slingshot.bomber.Bridge");
		
		unityBridge.CallStatic("OpenGooglePlus");

	}

	public static void OpenFacebook() {
		AndroidJavaClass unityBridge
		= new AndroidJavaClass("com.slingshot.bomber.Bridge");
		
		unityBridge.CallStatic("OpenFacebook");
	}
	
	public static void ShowCamera(int requestCode) {
		#if UNITY_ANDROID
		AndroidJavaClass unityBridge
		=
			new AndroidJavaClass("com.slingshot.bomber.Bridge");
		
		unityBridge.CallStatic("ShowCamera", requestCode);
		#endif
	}
	
	public static void ShowShareMenu() {
		AndroidJavaClass unityBridge
		= new AndroidJavaClass("com.slingshot.bomber.Bridge");
		unityBridge.CallStatic("ShowShareMenu", PlayerPrefs.GetInt("highScore"));
	}
	
	public static void ShowLicense() {
		AndroidJavaClass unityBridge
		= new AndroidJavaClass("com.slingshot.bomber.Bridge");
		unityBridge.CallStatic("ShowLicense");
	}
}
