/*
 * Same flow as UpgradeShield, for the time-powerup duration: TimeLevel 0 to 4 maps to a
 * TimeDuration of 3, 4, 6, 8 or 10 seconds, with prices of 1000, 5000, 15000 and 25000 for each
 * step up.
 */
using UnityEngine;

public class UpgradeTime : MonoBehaviour {

	public int level;
	public Sprite Six, Eight, Ten;
	private int currentPrice;
	public string yourValue;
	private Vector3 startingSize;
	public SpriteRenderer purchased;

	void OnMouseExit() {
		transform.localScale = this.startingSize;
	}
	
	void OnMouseDown() {
		Vector3 newSize = transform.localScale;
		newSize.y = .9f;
		newSize.x = .9f;
		transform.localScale = newSize;
	}
	
	/// <summary>
	/// The marker is hidden before UpdateTimeValue, so only level 4 turns it back on; startingSize
	/// is the scale the press effect restores.
	/// </summary>
	void Start () {
		this.purchased.enabled = false;
		UpdateTimeValue ();
		this.startingSize = transform.localScale;
	}
	
	void  UpdateTimeValue () {
		Debug.Log ("Update Time Value");
		this.level = PlayerPrefs.GetInt ("TimeLevel");
		
		
		SpriteRenderer s = GetComponent<SpriteRenderer> ();
		
		if (level == 0) {
			PlayerPrefs.SetFloat ("TimeDuration", 3);
			this.yourValue = "3s";
			this.currentPrice = 1000;
		}
		
		else if (level == 1) {
			PlayerPrefs.SetFloat ("TimeDuration", 4);
			this.yourValue = "4s";
			this.currentPrice = 5000;
			s.sprite = this.Six;
		} 
		
		else if (level == 2) {
			PlayerPrefs.SetFloat ("TimeDuration", 6);
			this.yourValue = "6s";
			this.currentPrice = 15000;
			s.sprite = this.Eight;
		} 
		
		else if (level == 3) {
			PlayerPrefs.SetFloat ("TimeDuration", 8);
			this.yourValue = "8s";
			this.currentPrice = 25000;
			s.sprite = this.Ten;
		} 
		
		else if (level == 4) {
			PlayerPrefs.SetFloat ("TimeDuration", 10);
			this.yourValue = "10s";
			this.currentPrice = 999999;
			s.sprite = this.Ten;
			this.purchased.enabled = true;
		} 
		
		GameObject.Find ("TimeDurationAmount").GetComponent<TextMesh> ().text = this.yourValue;
		GameObject.Find ("TimeDurationShadow").GetComponent<TextMesh> ().text = this.yourValue;
	}
	
	/// <summary>
	/// With 20000 coins at level 2, a click pays 15000, stores 5000, shows it through
	/// StoreController.UpdateCoins and reloads the level 3 value of 8s. With too few coins nothing
	/// changes.
	/// </summary>
	void OnMouseUpAsButton () {

		Debug.Log ("Upgrade Time");
		transform.localScale = this.startingSize;


		if (this.gameObject.GetComponent<SpriteRenderer> ().renderer.enabled) {
			if (level < 4) {
				int balance = PlayerPrefs.GetInt ("Coins") - this.currentPrice;
				if (balance >= 0) {
					
					PlayerPrefs.SetInt ("Coins", balance);
					
					PlayerPrefs.SetInt ("TimeLevel", PlayerPrefs.GetInt("TimeLevel")+1);
					StoreController.UpdateCoins (balance);
					
					UpdateTimeValue ();
				}
			}
		}
	}
}
