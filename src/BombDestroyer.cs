/*
 * A bomb entering this trigger costs one life and flags a lives refresh; other objects are
 * destroyed.
 */
using UnityEngine;

public class BombDestroyer : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.CompareTag("Bomb")){
			GameController.lives -= 1;
			GameController.shouldUpdateLives = true;
		}else {
			Destroy(other.gameObject);
		}
	}	
}
