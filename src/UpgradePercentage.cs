/*
 * Sells the powerup-chance upgrade as a clickable sprite. The stored PowerupLevel, from 0 to 6,
 * selects the percentage written to PowerupPercentage, the label text, the sprite and the price of
 * the next step. A click pays that price from Coins and raises the level by one, and the button
 * scales to 0.9 while pressed.
 */
using UnityEngine;


public class UpgradePercentage : MonoBehaviour {

	public int level;
	public Sprite Twenty, Thirty, Fourty, Fifty, Ninety;
	private int currentPrice;
	public string yourValue;
	public SpriteRenderer purchased;
	private Vector3 startingSize;
	public TextMesh amount;
	public TextMesh shadow;

	void OnMouseExit() {
		transform.localScale = this.startingSize;
	}
	
	void OnMouseDown() {
		Vector3 newSize = transform.localScale;
		newSize.y = .9f;
		newSize.x = .9f;
		transform.localScale = newSize;
	}

	void Start () {

		this.purchased.enabled = false;
		UpdatePercentageValue ();
		this.startingSize = transform.localScale;
	}

	/// <summary>
	/// currentPrice is what the next upgrade costs; for example, at level 2 with 3000 coins a click
	/// leaves 500 and moves to level 3 (30%). Level 0 costs 0. A level outside 0 to 6 writes
	/// nothing and keeps the previous label.
	/// </summary>
	void  UpdatePercentageValue () {
		
		Debug.Log ("Update Percentage Value");
		this.level = PlayerPrefs.GetInt ("PowerupLevel");
		
		SpriteRenderer s = GetComponent<SpriteRenderer> ();
		
		if (level == 0) {
			PlayerPrefs.SetInt("PowerupPercentage", 0);
			this.yourValue = "0%";
			this.currentPrice = 0;
		}
		
		else if (level == 1) {
			PlayerPrefs.SetInt("PowerupPercentage", 10);
			// Reaching level 1 records HasPurchased, which StoreController checks to hide its hint
			// hands.
			PlayerPrefs.SetInt("HasPurchased", 1);
			Social.ReportProgress ("ACHIEVEMENT_ID_PERCENTAGE_10", 100.0f, (bool success) => {
			});
			this.yourValue = "10%";
			this.currentPrice = 1000;
			s.sprite = this.Twenty;
		} 
		
		else if (level == 2) {
			PlayerPrefs.SetInt("PowerupPercentage", 20);
			this.yourValue = "20%";
			this.currentPrice = 2500;
			s.sprite = this.Thirty;
		} 
		
		else if (level == 3) {
			PlayerPrefs.SetInt("PowerupPercentage", 30);
			this.yourValue = "30%";
			this.currentPrice = 5000;
			s.sprite = this.Fourty;
		} 
		else if (level == 4) {
			PlayerPrefs.SetInt("PowerupPercentage", 40);
			this.yourValue = "40%";
			this.currentPrice = 10000;
			s.sprite = this.Fifty;
		} 
		
		else if (level == 5) {
			PlayerPrefs.SetInt("PowerupPercentage", 50);
			this.yourValue = "50%";
			this.currentPrice = 50000;
			s.sprite = this.Ninety;

		} 
		
		else if (level == 6) {
			Debug.Log ("Level = 6");
			PlayerPrefs.SetInt("PowerupPercentage", 90);
			Social.ReportProgress ("ACHIEVEMENT_ID_PERCENTAGE_90", 100.0f, (bool success) => {
			});
			this.yourValue = "90%";
			this.currentPrice = 999999;
			s.sprite = this.Ninety;
			this.purchased.enabled = true;
		}

		if (level!=0)
		{
			GameObject hand = GameObject.Find("PercentageHand");
			if (hand != null)
				hand.SetActive(false);
		}

		this.amount.text = this.yourValue;
		this.shadow.text = this.yourValue;


	}

	/// <summary>
	/// Acts only while the sprite renderer is enabled and the level is below 6. The balance is
	/// checked before anything is written, so a short balance leaves coins and level unchanged.
	/// </summary>
	void OnMouseUpAsButton () {
		transform.localScale = this.startingSize;
		if (this.gameObject.GetComponent<SpriteRenderer> ().renderer.enabled) {
			if (level < 6) {
				int balance = PlayerPrefs.GetInt ("Coins") - this.currentPrice;
				if (balance >= 0) {
					
					PlayerPrefs.SetInt ("Coins", balance);
					
					PlayerPrefs.SetInt ("PowerupLevel", PlayerPrefs.GetInt("PowerupLevel")+1);
					StoreController.UpdateCoins (balance);
					
					UpdatePercentageValue ();
				}
			}
		}
	}
}
