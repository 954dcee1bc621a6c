/*
 * Drives a slingshot projectile. While the mouse holds it, the body follows the cursor within a
 * stretch limit. On release it becomes physical, and a SpringJoint2D to the object named Catapult
 * pulls it back. When the spring starts slowing it, the spring is destroyed, the edge collider
 * turns on and the last velocity is restored, so the projectile flies free. A replacement
 * projectile is requested 0.1 seconds after release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AsteroidTouch : MonoBehaviour
{
	private Rigidbody2D catapultObject;
	private SpringJoint2D spring;
	private bool clickedOn;
	private Vector2 prevVelocity;
	private Transform catapult;
	private Ray rayToMouse;
	private float maxStretchSquared;
	private EdgeCollider2D edgeCollider;
	public Vector3 mouseWorldPoint;
	public Vector2 catapultToMouse;
	private bool hasLaunched = false;
	private bool audioHasPlayed = false;
	private float radius;
	public float maxStretch = 1.0f;

	void Awake ()
	{
		// The touch radius is doubled until the first press so the projectile is easier to grab;
		// OnMouseDown restores the stored radius.
		CircleCollider2D collider = GetComponent<CircleCollider2D>();
		radius = collider.radius;
		collider.radius = collider.radius * 2;
		spring = GetComponent<SpringJoint2D>();
		spring.connectedBody = GameObject.Find("Catapult").rigidbody2D;
		catapult = spring.connectedBody.transform;
		edgeCollider = GetComponent<EdgeCollider2D>();
		edgeCollider.enabled = false;
	}
	
	void Start () {	
		rayToMouse = new Ray(catapult.position + new Vector3(1,0,0), Vector3.zero);
		maxStretchSquared = maxStretch * maxStretch;

		if(PlayerPrefs.GetInt("DoublePower") == 1){
			spring.frequency = 6;
		}
	}	
	
	void Update(){
		// By operator precedence this reads (not paused and lives left) or scene index 0, so scene
		// 0 ignores pause and lives.
		if(!Pauser.paused && GameController.lives > 0 || Application.loadedLevel == 0){
			if(clickedOn && !hasLaunched){
				Dragging();
			}

			if(spring != null){
				// Speed below last frame's means the spring has passed its rest point; releasing
				// here keeps the peak velocity.
				if(!rigidbody2D.isKinematic && prevVelocity.sqrMagnitude > rigidbody2D.velocity.sqrMagnitude){
					spring.enabled = false;
					edgeCollider.enabled = true;
					Destroy(spring);
					rigidbody2D.velocity = prevVelocity;
				}
				if(!clickedOn){
					prevVelocity = rigidbody2D.velocity;
				}
			}
		}
	}
	
	void Dragging(){
		mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);	

		Vector2 catapultToMouse = new Vector2(mouseWorldPoint.x - catapult.position.x, mouseWorldPoint.y - catapult.position.y);	
		
		// The stretch sound plays once, at half the squared limit; for example, maxStretch 1 gives
		// a threshold of 0.5 squared units.
		if(catapultToMouse.sqrMagnitude > maxStretchSquared/2 && !audioHasPlayed){
			audioHasPlayed = true;
			audio.Play();
		}
		if(catapultToMouse.sqrMagnitude > maxStretchSquared){
			rayToMouse.direction = catapultToMouse;
			mouseWorldPoint = rayToMouse.GetPoint(maxStretch);
		}

		mouseWorldPoint.z = 0;
		transform.position = mouseWorldPoint;
	}
	
	void OnMouseDown ()
	{
		if(!Pauser.paused && GameController.lives > 0 || Application.loadedLevel == 0){
			CircleCollider2D collider = GetComponent<CircleCollider2D>();
			collider.radius = radius;

			if (spring != null)
			{
				spring.enabled = false;   
			}
			clickedOn = true;
		}
	}
	
	void OnMouseUp ()
	{
		if(!Pauser.paused && GameController.lives > 0 || Application.loadedLevel == 0){
			if (spring != null){
				spring.enabled = true;
			}
			clickedOn = false;
			rigidbody2D.isKinematic = false;
			if(!hasLaunched){
				StartCoroutine("MakeNewAsteroid");
			}
			hasLaunched = true;
		}
	}
	
	IEnumerator MakeNewAsteroid(){
		yield return new WaitForSeconds(0.1f);
		ProjectileDragging.createAsteroid();
	}
}
