/*
 * Spawns background props without end, starting from this object's position. Every 7 to 14 seconds
 * it spawns a random cloud. Half the time it first waits 2 to 6 seconds more and adds a swan, or,
 * once the UnlockedQuacky flag is 1, an even choice between quacky and swan. Spawn heights range
 * from this object's y up to the top of the camera view.
 */
using UnityEngine;
using System.Collections;

public class PropGenerator : MonoBehaviour {
	
	
	private float maxHeight;

	public GameObject largeCloud;
	public GameObject mediumCloud;
	public GameObject smallCloud;
	public GameObject swan;
	public GameObject quacky;


	void Start(){
		// Spawn's first step is a one-second wait, so maxHeight below is set before the coroutine
		// reads it.
		StartCoroutine(Spawn());
		Camera c = Camera.main;
		Vector3 vectorScreen = new Vector3(Screen.width, Screen.height, 0);
		// Converting the top-right screen corner gives the world y of the screen's top edge.
		Vector3 worldPoint = c.ScreenToWorldPoint(vectorScreen);
		maxHeight = worldPoint.y;
	}
	IEnumerator Spawn(){
		yield return new WaitForSeconds(1f);



		while(true){
			Vector3 spawnPosition = new Vector3(transform.position.x, Random.Range(transform.position.y, maxHeight), 0);
			// Integer Range excludes the upper bound, so 0, 1 and 2 are equally likely.
			int randomInt = Random.Range(0,3);
			if (randomInt == 0){
				Instantiate(smallCloud,spawnPosition, Quaternion.identity);
			}
			else if (randomInt == 1){
				Instantiate(mediumCloud, spawnPosition, Quaternion.identity);
			}
			else if (randomInt == 2){
				Instantiate(largeCloud, spawnPosition, Quaternion.identity);
			}
			if (ShouldSpawnSwan()){
				yield return new WaitForSeconds(Random.Range(2f,6f));
				// Swans start at the generator's x or its mirror. PropMovement picks direction
				// from the sign of x, not from this flag.
				bool facingLeft = Random.Range(0,2) == 0;
				float xMagnitude;
				if (facingLeft){
					xMagnitude = -transform.position.x;
				}
				else{
					xMagnitude = transform.position.x;
				}
				Vector3 spawnPosition2 = new Vector3(xMagnitude, Random.Range(transform.position.y, maxHeight), 0);
				if (PlayerPrefs.GetInt("UnlockedQuacky") == 1){
					// Yields 1 or 2, so quacky and swan are an even split.
					int quackyOrSwan = Random.Range(1,3);
					if (quackyOrSwan == 1){
						Instantiate(quacky,spawnPosition2,Quaternion.identity);
					}
					else{
						Instantiate(swan,spawnPosition2,Quaternion.identity);
					}

				}
				else{
					Instantiate(swan,spawnPosition2,Quaternion.identity);
				}

			}
			yield return new WaitForSeconds(Random.Range(7f,14f));
		}
	}
	bool ShouldSpawnSwan(){
		//50% chance to spawn swan with cloud
		int temp = Random.Range(0,2);
		if (temp == 1){
			return true;
		}
		return false;
	}
}
