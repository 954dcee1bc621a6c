/*
 * Turns a tagged sprite into a menu button. It swaps sprites for the pressed, released,
 * hovered-out and toggled looks. When a click completes, it branches on the object's tag to play a
 * click sound and then call MenuGameController, OSHookBridge, Pauser, the Social API or load a
 * scene. The Mute button flips Pauser.muted and the "isMuted" pref together, and that shared state
 * decides whether every other button plays its click sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuClickHandler : MonoBehaviour {
	SpriteRenderer spriteRenderer;
	public Sprite clickedSprite;
	/// <summary>
	/// Holds the sprite the renderer had in the scene, captured in Start; it is the resting look
	/// for any button that is not selected.
	/// </summary>
	Sprite unClickedSprite;
	public Sprite hoveredSprite;
	
	/// <summary>
	/// Only the Mute branch flips this; OnMouseExit and OnMouseDown read it to choose between the
	/// normal and selected sprite families.
	/// </summary>
	bool selected = false;
	public Sprite selectedSprite;
	public Sprite selectedHoveredSprite;
	
	public bool canToggle = false;
	
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		unClickedSprite = spriteRenderer.sprite;


		// Restores the Mute button's selected look from the saved pref, so it matches the mute
		// state the scene starts with.
		if(PlayerPrefs.GetInt("isMuted") == 1 && this.gameObject.CompareTag ("Mute")) {
			selected = true;
			spriteRenderer.sprite = selectedSprite;
		}
	}

	IEnumerator ComingSoon() {
		MenuGameController.ShowSoon();
		yield return new WaitForSeconds(1.0f);
		MenuGameController.HideSoon();
	}

	void OnMouseExit () {
		if(selected) {
			spriteRenderer.sprite = selectedSprite;
		} else {
			spriteRenderer.sprite = unClickedSprite;
		}
	}

	/// <summary>
	/// Pressing shows the hovered sprite (or its selected variant), and releasing or leaving the
	/// collider swaps it back.
	/// </summary>
	void OnMouseDown () {
		if(selected) {
			spriteRenderer.sprite = selectedHoveredSprite;
		} else {
			spriteRenderer.sprite = hoveredSprite;
		}
	}
	
	void OnMouseUpAsButton () {
		// Clicks on a hidden button do nothing; Unity only calls this when the release happens
		// over the same collider that was pressed.
		if(gameObject.GetComponent<SpriteRenderer>().renderer.enabled == true) {
	    	if(canToggle) {
				// For toggles the sprite shows the value selected is about to take. For example,
				// an unselected Mute button shows clickedSprite here, and selected then flips to
				// true further down.
				if (selected == true) {
					spriteRenderer.sprite = unClickedSprite;
				} else {
					spriteRenderer.sprite = clickedSprite;
	   			}
	    	} else {
	    		spriteRenderer.sprite = unClickedSprite;
	    	}
	    	
		    // Exactly one tag branch runs; an object with none of these tags only gets the sprite
		    // reset above.
		    if(gameObject.CompareTag ("Start Button")) {
		    	if(!Pauser.muted) audio.Play();
		    	Application.LoadLevel("Main");
		    } else if(gameObject.CompareTag ("Stats Button")) {
		    	MenuGameController.ShowStats();
		    	if(!Pauser.muted) audio.Play();
		    } else if(gameObject.CompareTag ("Rate Button")) {
		    	if(!Pauser.muted) audio.Play();
		    	OSHookBridge.RateApp();
		    } else if(gameObject.CompareTag ("Store Button")) {
		    	if(!Pauser.muted) audio.Play();
		    	MenuGameController.ShowStore();
		    } else if(gameObject.CompareTag ("Mute")) {
		    	// Flipping the static flag is enough to silence the game, because Pauser.Update
		    	// copies it into AudioListener.volume every frame; the click sound plays only when
		    	// unmuting.
		    	Pauser.muted = !Pauser.muted;
		    	selected = !selected;
		    	if(Pauser.muted) {
		    		PlayerPrefs.SetInt("isMuted", 1);
		    	} else {
					PlayerPrefs.SetInt("isMuted", 0);
					audio.Play();
		    	}
		    } else if(gameObject.CompareTag ("Google")) {
		    	if(!Pauser.muted) audio.Play();
		    	OSHookBridge.OpenGooglePlus();
		    } else if(gameObject.CompareTag ("Twitter")) {
		    	if(!Pauser.muted) audio.Play();
		    	OSHookBridge.OpenTwitter();
		    } else if(gameObject.CompareTag ("Facebook")) {
		    	if(!Pauser.muted) audio.Play();
		    	OSHookBridge.OpenFacebook();
		    } else if(gameObject.CompareTag ("About")) {
		    	if(!Pauser.muted) audio.Play();
		    	MenuGameController.ShowCredits();
		    } else if(gameObject.CompareTag("Help")) {
		    	if(!Pauser.muted) audio.Play();
		    	MenuGameController.ShowHelp();
		    } else if(gameObject.CompareTag ("Share Button")) {
		    	if(!Pauser.muted) audio.Play();
		    	OSHookBridge.ShowShareMenu();
		    } else if(gameObject.CompareTag ("License")) {
		    	if(!Pauser.muted) audio.Play();
		    	OSHookBridge.ShowLicense();
		    } else if(this.gameObject.CompareTag ("Close")) {
		    	if(!Pauser.muted) audio.Play();
		    	MenuGameController.Close();
		    } else if(this.gameObject.CompareTag ("All Time")) {
		    	if(!Pauser.muted) audio.Play();
		    	MenuGameController.AllTime();
		    } else if(this.gameObject.CompareTag ("Best")) {
		    	if(!Pauser.muted) audio.Play();
		    	MenuGameController.Best();
		    } else if(this.gameObject.CompareTag ("Leaderboards")) {
		    	// These two social actions play no click sound.
		    	Social.ShowLeaderboardUI();
		    } else if(this.gameObject.CompareTag("Achievements")) {
		    	Social.ShowAchievementsUI();
		    }
		}
		
	}
}
