/*
 * Generic sprite button: hover and press swap sprites, a click restores or toggles the sprite, and
 * the object's tag picks the action. Pause and Mute flip shared Pauser flags and keep a selected
 * state for their sprites. Mute also persists in PlayerPrefs and is restored on Start. The Start
 * and Menu buttons load scenes, while the FourLives and Shield buttons spend stored PlayerPrefs
 * counts, with FourLives falling back to a store purchase.
 */
using UnityEngine;

public class GameClickHandler : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;
	public Sprite clickedSprite;
	private Sprite unClickedSprite;
	public Sprite hoveredSprite;
	private bool selected;
	public Sprite selectedSprite;
	public Sprite selectedHoveredSprite;
	public bool canToggle;
	
	private void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		unClickedSprite = spriteRenderer.sprite;
		if(PlayerPrefs.GetInt("isMuted") == 1 && gameObject.CompareTag("Mute")){
			selected = true;
			spriteRenderer.sprite = selectedSprite;
		}
	}
	
	private void OnMouseExit () {

		if(selected){
			spriteRenderer.sprite = selectedSprite;
		}else {
			spriteRenderer.sprite = unClickedSprite;
		}
	}
	
	/// <summary>
	/// Pressing shows the hover sprite that matches the current selected state.
	/// </summary>
	private void OnMouseDown () {
		if(selected){
			spriteRenderer.sprite = selectedHoveredSprite;
		}else {
			spriteRenderer.sprite = hoveredSprite;
		}
		
	}
	
	private void OnMouseUpAsButton () {
		// Buttons whose renderer is disabled ignore clicks.
		if (gameObject.GetComponent<SpriteRenderer>().renderer.enabled) {
			if(canToggle){
				if(selected){
					spriteRenderer.sprite = unClickedSprite;
				}else {
					spriteRenderer.sprite = clickedSprite;
				}
			}else {
				spriteRenderer.sprite = unClickedSprite;
			}	
			
			if (gameObject.CompareTag("Start Button")){
				if(!Pauser.muted){
					audio.Play();
				}
				Application.LoadLevel("Main");
			}else if (gameObject.CompareTag("Pause")){
				if(!Pauser.muted){
					audio.Play();
				}
				Pauser.paused = !Pauser.paused;
				selected = !selected;
			}else if (gameObject.CompareTag("Mute")){
				Pauser.muted = !Pauser.muted;
				selected = !selected;
				// Unmuting plays the click sound only after the flag is cleared, and muting stays
				// silent.
				if(Pauser.muted){
					PlayerPrefs.SetInt("isMuted", 1);
				}else {
					PlayerPrefs.SetInt("isMuted", 0);
					audio.Play();
				}
			}else if (gameObject.CompareTag("Menu Button")){
				if(!Pauser.muted){
					audio.Play();
				}
				// The pause and slow flags are static, so they are cleared before loading the menu
				// scene.
				Pauser.paused = false;
				Pauser.slowed = false;
				if(PlayerPrefs.GetInt("NoAds") == 0){
					AdBuddizBinding.ShowAd();
				}
				Application.LoadLevel("Menu");
			}else if (gameObject.CompareTag("FourLives")){
				if(!Pauser.muted){
					audio.Play();
				}
				// A stored retry is spent first; with none left, the tryagain product is bought
				// instead.
				if(PlayerPrefs.GetInt("TryAgainAmount") > 0){
					PlayerPrefs.SetInt("TryAgainAmount", PlayerPrefs.GetInt("TryAgainAmount") - 1);
					GameController.ActivateFourMoreLives();
				}else {
					StoreController.Buy("com.slingshot.tryagain");
				}
			}else if (gameObject.CompareTag("Shield")){
				if(!Pauser.muted){
					audio.Play();
				}
				if(PlayerPrefs.GetInt("ShieldAmount") > 0){
					PlayerPrefs.SetInt("ShieldAmount", PlayerPrefs.GetInt("ShieldAmount") - 1);
					GameController.shouldActivateShield = true;
					GameController.UpdateShieldValue();
				}
			}
		}
	}
}
