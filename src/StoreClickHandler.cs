/*
 * Makes a sprite act as a store button. Pressing shrinks it to 90% and can swap in the hovered
 * sprite, and leaving or releasing restores both. A completed click on a visible button acts
 * according to its tag. Navigation tags call StoreController. Purchase tags deduct a fixed coin
 * price from PlayerPrefs only when the balance stays non-negative, raise a stored count, refresh
 * the amount text and its shadow, and report the new balance to StoreController.
 */
using UnityEngine;
using System.Collections;

public class StoreClickHandler : MonoBehaviour {

	SpriteRenderer spriteRenderer;
	Sprite unClickedSprite;
	public Sprite hoveredSprite;
	public bool usesImage;
	/// <summary>
	/// Captured once so that restoring the scale undoes the 0.9 press shrink exactly. Both exit and
	/// release reset to it.
	/// </summary>
	Vector3 startingSize;
	/// <summary>
	/// Label text for the unlimited four-lives purchase. Each four-lives purchase is refused while
	/// the amount label shows it.
	/// </summary>
	string INFINITE = "x∞";

	void Start () {
		startingSize = transform.localScale;
		if (usesImage){
			spriteRenderer = GetComponent<SpriteRenderer>();
			unClickedSprite = spriteRenderer.sprite;
		}
	}
	void OnMouseExit(){
		if (usesImage) spriteRenderer.sprite = unClickedSprite;
		transform.localScale = startingSize;
	}
	void OnMouseDown(){
		if (usesImage) spriteRenderer.sprite = hoveredSprite;
		Vector3 temp = transform.localScale;
		temp.y = temp.y * 0.9f;
		temp.x = temp.x * 0.9f;
		transform.localScale = temp;
	}
	void OnMouseUpAsButton(){
		// Clicks on buttons whose sprite renderer is disabled do nothing, so hidden store pages
		// ignore input.
		if (gameObject.GetComponent<SpriteRenderer>().renderer.enabled){


			if (usesImage) spriteRenderer.sprite = unClickedSprite;
			transform.localScale = startingSize;
			if (gameObject.CompareTag("Right")){
				StoreController.Right();
			}
			else if (gameObject.CompareTag("Left")){
				StoreController.Left();
			}
			else if (gameObject.CompareTag("Upgrades")){
				StoreController.ShowUpgrades(StoreController.PAGE_OBJECTS);
			}
			else if (gameObject.CompareTag("Powerups")){
				StoreController.ShowPowerups();
			}
			else if (gameObject.CompareTag("Coins")){
				StoreController.ShowCoinPage(StoreController.PAGE_COINS_SMALL);
			}
			else if (gameObject.CompareTag("FourLives1")){
				// The sound plays before the price check, so it also plays when the purchase is
				// refused.
				if (!Pauser.muted){
					audio.Play();
				}
				// The price is checked by subtraction. With 400 coins, 400 − 150 = 250 is stored
				// and the count rises by one. With 100 coins the result is −50, the check fails
				// and nothing is stored.
				int temp = PlayerPrefs.GetInt("Coins") - 150;
				if (temp >= 0 && GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text != INFINITE){
					PlayerPrefs.SetInt("Coins", temp);
					PlayerPrefs.SetInt("StartFourLivesAmount", PlayerPrefs.GetInt("StartFourLivesAmount") + 1);
					GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("StartFourLivesAmount").ToString();
					GameObject.Find("FourLivesShadow").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("StartFourLivesAmount").ToString();
					StoreController.UpdateCoins(temp);
				}

			}
			else if (gameObject.CompareTag("FourLives3")){
				if (!Pauser.muted){
					audio.Play();
				}
				int temp = PlayerPrefs.GetInt("Coins") - 350;
				if (temp >= 0 && GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text != INFINITE){
					PlayerPrefs.SetInt("Coins", temp);
					PlayerPrefs.SetInt("StartFourLivesAmount", PlayerPrefs.GetInt("StartFourLivesAmount") + 3);
					StoreController.UpdateCoins(temp);
					GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text = "x" +  PlayerPrefs.GetInt("StartFourLivesAmount").ToString();
					GameObject.Find("FourLivesShadow").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("StartFourLivesAmount").ToString();
				}
			}
			else if (gameObject.CompareTag("FourLivesEvery")){
				if (!Pauser.muted){
					audio.Play();
				}
				int temp = PlayerPrefs.GetInt("Coins") - 5000;
				if (temp >= 0 && GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text != INFINITE){
					PlayerPrefs.SetInt("Coins", temp);
					// The stored count becomes -5 and both labels show INFINITE, which blocks
					// further four-lives purchases through the label check.
					PlayerPrefs.SetInt("StartFourLivesAmount", -5);
					
					GameObject.Find("FourLivesAmount").GetComponent<TextMesh>().text = INFINITE;
					GameObject.Find("FourLivesShadow").GetComponent<TextMesh>().text = INFINITE;
					StoreController.UpdateCoins(temp);
				}
			}
			else if (gameObject.CompareTag("Shield1")){
				if (!Pauser.muted){
					audio.Play();
				}
				int temp = PlayerPrefs.GetInt("Coins");
				temp -= 250;
				// Shield purchases check only the balance and place no cap on ShieldAmount.
				if (temp >= 0){
					PlayerPrefs.SetInt("Coins", temp);
					PlayerPrefs.SetInt("ShieldAmount", PlayerPrefs.GetInt("ShieldAmount")+ 1);
					GameObject.Find("ShieldAmount").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("ShieldAmount").ToString();
					GameObject.Find("ShieldShadow").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("ShieldAmount").ToString();
					StoreController.UpdateCoins(temp);
				}

				
			}
			else if (gameObject.CompareTag("Shield3")){
				if (!Pauser.muted){
					audio.Play();
				}
				int temp = PlayerPrefs.GetInt("Coins");
				temp -=700;
				if (temp >= 0){
					PlayerPrefs.SetInt("Coins", temp);
					PlayerPrefs.SetInt("ShieldAmount", PlayerPrefs.GetInt("ShieldAmount")+ 3);
					StoreController.UpdateCoins(temp);
					GameObject.Find("ShieldAmount").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("ShieldAmount").ToString();
					GameObject.Find("ShieldShadow").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("ShieldAmount").ToString();
				}
			}
			else if (gameObject.CompareTag("Shield5")){
				if (!Pauser.muted){
					audio.Play();
				}
				int temp = PlayerPrefs.GetInt("Coins");
				temp -=1100;
				if (temp >= 0){
					PlayerPrefs.SetInt("Coins", temp);
					PlayerPrefs.SetInt("ShieldAmount", PlayerPrefs.GetInt("ShieldAmount")+ 5);
					StoreController.UpdateCoins(temp);
					GameObject.Find("ShieldAmount").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("ShieldAmount").ToString();
					GameObject.Find("ShieldShadow").GetComponent<TextMesh>().text = "x" + PlayerPrefs.GetInt("ShieldAmount").ToString();
				}
			}
			else if (gameObject.CompareTag("Close")){
				if (!Pauser.muted){
					audio.Play();
				}
				// From the menu group, Close leaves the store through MenuGameController.
				// Otherwise it returns to the store's front page.
				if (StoreController.currentGroup == StoreController.GROUP_MENU){
					MenuGameController.Close();
				}
				else {
					StoreController.ShowFrontPage(StoreController.PAGE_PURCHASEABLE);
				}
			}
			else if (gameObject.CompareTag("Facebook")){
				if (!Pauser.muted){
					audio.Play();
				}
				OSHookBridge.OpenFacebook();
				// Started by name, so it runs on this component and calls
				// StoreController.GetQuacky 1.7 seconds later, unless this object is disabled or
				// destroyed first.
				StartCoroutine("GetQuacky");
			}
			else if (gameObject.CompareTag("DoublePower")){
				
				if (!Pauser.muted){
					audio.Play();
				}
				int temp = PlayerPrefs.GetInt("Coins");
				temp -= 20000;
				if (temp >= 0){
					// Coins are deducted and reported before GetDoublePower is called.
					PlayerPrefs.SetInt("Coins", temp);
					StoreController.UpdateCoins(temp);
					StoreController.GetDoublePower();
				}
			}
		}
	}
	IEnumerator GetQuacky(){
		yield return new WaitForSeconds(1.7f);
		StoreController.GetQuacky();
	}
}
