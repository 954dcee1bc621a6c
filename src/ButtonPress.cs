/*
 * Store menu button that tints on press and restores its color on exit or release. Its tag decides
 * whether it opens the upgrades page, opens the powerups page or only plays a sound.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {
	private Color originalColor;
	public Color colorOver = new Color(1.0f, 0.88f, 0.55f);
	public Color colorPushed = new Color(0.66f, 0.66f, 0.48f);
	
	private void Start () {
		originalColor = gameObject.renderer.material.color;
	}
	
	private void OnMouseExit () {
		gameObject.renderer.material.color = originalColor;
	}
	
	private void OnMouseDown () {
		Vector3 pushedScale = new Vector3(0.1f, 0.1f, 0.1f);
		// A single Lerp step moves the scale only Time.deltaTime of the way toward 0.1, about 2%
		// at 60 frames per second.
		gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale,
                       pushedScale, Time.deltaTime);
		gameObject.renderer.material.color = colorPushed;
	}
	
	private void OnMouseUpAsButton () {
		gameObject.renderer.material.color = originalColor;
		
		if(gameObject.CompareTag("Ads")){
			if(!Pauser.muted){
				audio.Play();
			}
		}else if(gameObject.CompareTag("Upgrades")){
			StoreController.ShowUpgrades(StoreController.PAGE_LIVES);
			if(!Pauser.muted){
				audio.Play();
			}
		}else if(gameObject.CompareTag("Powerups")){
			StoreController.ShowPowerups();
			if(!Pauser.muted){
				audio.Play();
			}
		}
	}
}
