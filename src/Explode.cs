/*
 * Handles a falling bomb or TNT. Its collider turns on only after it drops below the top of the
 * screen; a Damager hit scores and kills it, and ground contact kills it without score. TNT sets
 * GameController.destroyAll, which makes every Explode object score and kill itself on its next
 * Update. Gravity drops while Pauser.slowed is set.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
	public GameObject explosion;
	public ParticleSystem[] effects;
	public int ballValue;
	public TextMesh points;
	private float killPoint;

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.CompareTag("Damager")){
			EdgeCollider2D edge = other.gameObject.GetComponent<EdgeCollider2D>();
			if(gameObject.CompareTag("TNT")){
				if(edge.enabled){
					GameController.destroyAll = true;
				}
			}else if(CompareTag("Bomb")){
				if(edge.enabled){
					// Score scales with the time multiplier; for example, ballValue 10 and
					// multiplier 3 give 30.
					int value = ballValue * GameController.timeMultiplier;
					if(GameController.lives > 0){
						GameController.score += value;
					}
					if(Pauser.slowed){
						Pauser.killedAmount += 1;
					}
					Kill(true, value);
				}
			}
		}else if(other.gameObject.CompareTag("ground")){
			Kill(false, 0);
		}
	}
	
	void Start (){
		Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0);
		Vector3 upperRightCorner = Camera.main.ScreenToWorldPoint(upperCorner);
		float ySize = renderer.bounds.extents.y;
		// The screen's top-right corner in world space gives the top edge, and adding half the
		// vertical extent puts the threshold just above it.
		killPoint = upperRightCorner.y + ySize/2;
	}
	
	void Update (){
		if(!GetComponent<CircleCollider2D>().enabled){
			if(transform.position.y < killPoint){
				GetComponent<CircleCollider2D>().enabled = true;
			}
		}
		if (GameController.destroyAll){
			int value = ballValue * GameController.timeMultiplier;
			if(GameController.lives > 0){
				GameController.score += value;
			}
			if(GameController.gameOver){
				Kill(false, value);
			}else {
				Kill(true, value);
			}
		}
		if (Pauser.slowed){
			rigidbody2D.gravityScale = 0.01f;
			if(GetComponent<Animator>() != null){
				GetComponent<Animator>().SetBool("Slowed", true);
			}
		}else {
			rigidbody2D.gravityScale = 0.1f;
			if(GetComponent<Animator>() != null){
				GetComponent<Animator>().SetBool("Slowed", false);
			}
		}
	}
	
	public void Kill(bool giveScore, int value){
		// The explosion lives one second, while the attached particle effects are detached,
		// stopped and destroyed.
		Object effect = Instantiate(explosion, transform.position, transform.rotation);
		foreach(ParticleSystem cur in effects){
			cur.transform.parent = null;
			cur.Stop();
			Destroy(cur.gameObject);
		}
		renderer.enabled = false;
		if(giveScore){
			if(GameController.lives > 0){
				if(gameObject.CompareTag("TNT")){
					GameController.powerupsCollected += 1;
				}else {
					GameController.bombsDestroyed += 1;
				}
			}
			// The floating score text is a clone of the points template, shown at z -2.6 and
			// removed after one second.
			Vector3 midPoint = new Vector3(transform.position.x, transform.position.y, -2.6f);
			try{
				if(points != null){
					points.text = value.ToString();
				}
				Object topPoints = Instantiate(points, midPoint, Quaternion.identity);
				Destroy(topPoints, 1);
			}catch {}
		}
		Destroy(effect, 1);
		Destroy(gameObject);
	}
}
