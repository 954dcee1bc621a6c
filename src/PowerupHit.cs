using UnityEngine;

public class PowerupHit: MonoBehaviour {
	public GameObject explosion; //drag explosion prefab into here
	public ParticleSystem[] effects; //assign in Inspector all the effects in the prefab
	
	public int ballValue; //amount of points you get for each ball
	public TextMesh points; //drag in a reference to the text displaying score changes
	
	public AudioClip clip;
	
	float killPoint;
	//when a projectile hits, initiate effects and apply all prefs
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.CompareTag("Damager")) {
			EdgeCollider2D damager = other.gameObject.GetComponent<EdgeCollider2D>();
			if(damager.enabled) Kill (true);
		} else if(other.gameObject.CompareTag("ground")) {
			Kill (false);
		}
	}

	void Start() {
		audio.clip = clip;

		Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
		Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
		killPoint = targetWidth.y;
	}

	void Update() {
		if(!GetComponent<CircleCollider2D>().enabled) {
			if(transform.position.y < killPoint) {
				GetComponent<CircleCollider2D>().enabled = true;
			}
		}
		if(GameController.destroyAll) {
			Kill(false);
		}

		if(Pauser.slowed) {
			rigidbody2D.gravityScale = 0.01f;
			if(GetComponent<Animator>() != null) {
				GetComponent<Animator>().SetBool("Slowed", true);
			}
		} else {
			rigidbody2D.gravityScale = 0.1f;
			if(GetComponent<Animator>() != null) {
				GetComponent<Animator>().SetBool("Slowed", false);
			}
		}

	}
	
	public void Kill(bool giveScore) {
		renderer.enabled = false;
		if(giveScore) {
			audio.Play ();
			if(gameObject.CompareTag ("Life Powerup")) {
				if(GameController.lives < 3 && GameController.lives != 0) {
					GameController.lives++;
					GameController.shouldUpdateLives = true;
				}
			} else if(gameObject.CompareTag ("Time Powerup")) {
				Debug.Log ("Time");
				Pauser.slowed = true;
			}
			if(GameController.lives > 0) GameController.powerupsCollected++;

		}
		Destroy(gameObject, 3);
		
	}
}
