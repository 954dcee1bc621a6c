/*
 * Moves a cloud or swan sideways on each unpaused frame and destroys it once it reaches the x
 * mirrored from its spawn point. Start picks the direction from the spawn side, sets a random
 * speed (swans are faster) and flips right-movers' sprites. Update follows the shared Pauser
 * flags, and swans also react to Damager triggers and pause their audio with the game.
 */
using UnityEngine;

public class PropMovement : MonoBehaviour {
	
	
	private float velocity;
	private float startPosition;
	private float leftStartPosition;
	private float rightStartPosition;
	private bool facingLeft;
	public bool isSwan;
	bool hasCollided;
	bool audioPaused;
	void Start () {
	

		// Example: spawned at x=8, the prop moves left with startPosition −8 and is destroyed at x
		// ≤ −8. At x=−8 it moves right and is destroyed at x ≥ 8. An x of exactly 0 counts as
		// right-moving.
		if (transform.position.x > 0){
			facingLeft = true;
			leftStartPosition = -transform.position.x;
			rightStartPosition = leftStartPosition;
		}
		else{
			facingLeft = false;
			leftStartPosition = transform.position.x;
			rightStartPosition = -leftStartPosition;
		}
		if (isSwan){
			// The speed is in units per frame and is not scaled by time.
			velocity = Random.Range(0.05f, 0.1f);
		}
		else{
			velocity = Random.Range(0.01f, 0.05f);
		}
		startPosition = (facingLeft ? rightStartPosition : leftStartPosition);
		velocity = velocity * (facingLeft ? -1 : 1);
		if (!facingLeft){

			Vector3 temp = transform.localScale;
			temp.x = temp.x * -1;
			transform.localScale = temp;
		}




	
	}
	void OnTriggerEnter2D(Collider2D other){
		if (isSwan){
			if (!other.gameObject.CompareTag("Damager")){
				// Any trigger other than a Damager stops colliding with this swan.
				Physics2D.IgnoreCollision(GetComponent<PolygonCollider2D>(), other);
			}
			else{
				// hasCollided makes each swan count toward swansKilled only once. The swan then
				// turns solid, falls under gravity and drifts slowly.
				if (!hasCollided){
					GameController.swansKilled +=1;
					hasCollided = true;
					if (audio != null){
						audio.Stop();
					}
					PolygonCollider2D col = GetComponent<PolygonCollider2D>();
					col.isTrigger = false;
					rigidbody2D.gravityScale = 1;
					velocity = 0.01f * (facingLeft ? -1 : 1);
					GetComponent<Animator>().SetBool("isHit", true);
				}

			}
		}


	}
	
	// Update is called once per frame
	void Update () {
		if (!Pauser.paused){
			if (isSwan && audioPaused){
				audio.Play();
				audioPaused = false;
			}
		    if (Pauser.slowed){
			// While slowed, the prop moves at a quarter of its speed.
			transform.Translate(velocity/4, 0, 0);
			if (isSwan){
				GetComponent<Animator>().SetBool("Slowed", true);
			}
		}
		else{
			transform.Translate(velocity, 0, 0);
			if (isSwan){
				GetComponent<Animator>().SetBool("Slowed", false);
			}
		}
		if (facingLeft){
			if (transform.position.x <= startPosition){
				Destroy(this.gameObject);
			}
		}
		else{
			if (transform.position.x >= -startPosition){
				
				Destroy(this.gameObject);
				
			}
		}
	}
		else if (isSwan && audio != null){
			audio.Pause();
			// Marks the audio so it resumes on the first unpaused frame.
			audioPaused = true;
		}

}
}
