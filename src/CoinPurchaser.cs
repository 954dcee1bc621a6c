/*
 * Coin bundle button that shrinks to 0.9 while pressed. A click while its sprite is visible starts
 * a store purchase of "com.slingshot." plus bundleValue.
 */
using UnityEngine;

public class CoinPurchaser : MonoBehaviour
{
	public string bundleValue;
	Vector3 startingSize;

	void Start() 
	{
		startingSize = transform.localScale;
	}

	void OnMouseExit ()
	{
		transform.localScale = startingSize;
	}

	void OnMouseDown()
	{	
		Vector3 size = transform.localScale;
		size.y = 0.9f;
		size.x = 0.9f;
		transform.localScale = size;
	}

	void OnMouseUpAsButton() 
	{
		if (gameObject.GetComponent<SpriteRenderer>().renderer.enabled) 
		{
			transform.localScale = startingSize;
			if (!Pauser.muted) 
			{
				audio.Play();
			}

			StoreController.Buy("com.slingshot." + bundleValue);
		}
	}
}
