/*
 * Holds game-wide flags as statics that any script may set, and each frame turns them into
 * Time.timeScale and AudioListener.volume. The P and M keys toggle pause and mute. Setting slowed
 * starts a timer that clears it after the duration stored in "TimeDuration".
 */
using UnityEngine;
using System.Collections;

public class Pauser : MonoBehaviour {
	public static bool paused = false;
	public static bool muted = false;
	public static bool slowed = false;
	
	/// <summary>
	/// Stops SlowDown from being restarted every frame while slowed stays true.
	/// </summary>
	bool startedAction = false;
	
	public static int killedAmount = 0;
	
	IEnumerator SlowDown() {
		float duration = PlayerPrefs.GetFloat("TimeDuration");
		// WaitForSeconds counts scaled time, so pausing halts this countdown; if the pref is
		// missing it reads 0 and the slow-down ends after a zero-length wait.
		yield return new WaitForSeconds(duration);
		slowed = false;
		startedAction = false;
	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.P)) {
			paused = !paused;
		}
		
		if(Input.GetKeyUp(KeyCode.M)) {
			muted = !muted;
		}
		
		if(paused) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
		
		if(muted) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}
		
		if(slowed && !startedAction) {
			startedAction = true;
			StartCoroutine("SlowDown");
		}
	}
}
