/*
 * On first run (TimesPlayed is 0) grants three try-agains, then activates Play Games, counts the
 * launch and loads Menu after 1.5 seconds.
 */
using UnityEngine;
using GooglePlayGames;

public class Splash : MonoBehaviour {
	

	void Start () {

		if (PlayerPrefs.GetInt("TimesPlayed") == 0){
			PlayerPrefs.SetInt("TryAgainAmount", 3);
		}
		
		PlayGamesPlatform.Activate();
		PlayerPrefs.SetInt("TimesPlayed", PlayerPrefs.GetInt("TimesPlayed")+1);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Time.timeSinceLevelLoad > 1.5f){
			Application.LoadLevel("Menu");

		}
	}
}
