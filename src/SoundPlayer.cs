/*
 * Picks one of three clips with equal chance at start, then loops it on this object's AudioSource.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	void Start () {
		int temp = Random.Range(0,3);
		if (temp == 0){
			audio.clip = clip1;
		}
		else if (temp == 1){
			audio.clip = clip2;
		}
		else if(temp == 2){
			audio.clip = clip3;
		}
		audio.loop = true;
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
