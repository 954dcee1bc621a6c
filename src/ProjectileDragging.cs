/*
 * Loads a pooled asteroid onto the catapult with a spring joint and draws two elastic bands from
 * fixed anchors to it. Start finds the catapult body, loads the first asteroid and then sets up
 * the bands. The asteroid, its spring and the catapult body are static, so every instance and the
 * static createAsteroid share one projectile. Each frame the bands follow the asteroid while its
 * edge collider is off and are hidden once that collider is on.
 */
using UnityEngine;

public class ProjectileDragging : MonoBehaviour {

	
	public LineRenderer catapultLineLeft;
	public LineRenderer catapultLineRight;

	private static SpringJoint2D spring; //spring anchor for projectile
	private bool clickedOn;
	public float maxStretch = 1f;

	private Ray leftCatapultToProjectile;
	private Ray rightCatapultToProjectile;
	private float circleRadius; //used to calculate linerenderer positions
	private static GameObject asteroid;
	private static Rigidbody2D catapultObject = null;

	public static bool isLaunched;

	void Awake(){

		
	}
	void Start () {
		catapultObject = GameObject.Find("Catapult").GetComponent<Rigidbody2D>();
		createAsteroid();
		LineRendererSetup();

	}
	
	// Update is called once per frame
	void Update () {


		if(spring != null){
			EdgeCollider2D aEdge = asteroid.GetComponent<EdgeCollider2D>();
			if (!aEdge.enabled){
				LineRendererUpdate();
				catapultLineLeft.enabled = true;
				catapultLineRight.enabled = true;
			}
			else{
				catapultLineLeft.enabled = false;
				catapultLineRight.enabled = false;
			}
		}


	}
	/// <summary>
	/// Static, so the next projectile can be loaded without an instance. A pool exception is
	/// swallowed and a null result returns early, leaving the previous asteroid and spring in
	/// place. catapultObject is null until Start has run.
	/// </summary>
	public static void createAsteroid(){
		try{
			asteroid = PoolingScript.current.GetPooledObject();

		}catch{
		}
		if (asteroid == null) return;
			
				
		asteroid.SetActive(true);
		spring = asteroid.GetComponent<SpringJoint2D>();
		spring.connectedBody = catapultObject;
		spring.anchor = new Vector2(0.97f, 0.03f);
		isLaunched = false; 
	}

	void LineRendererUpdate(){
		Vector2 catapultToProjectile = asteroid.transform.position - catapultLineLeft.transform.position;
		leftCatapultToProjectile.direction = catapultToProjectile;
		// Extends the band past the asteroid centre so it wraps behind it. Example: anchor (0,0),
		// asteroid (3,4), circleRadius 0.5 gives magnitude 5, and the normalised direction
		// (0.6,0.8) at distance 5.5 gives (3.3,4.4).
		Vector3 holdPoint = leftCatapultToProjectile.GetPoint(catapultToProjectile.magnitude + circleRadius);
		catapultLineLeft.SetPosition(0, holdPoint);


		catapultToProjectile = asteroid.transform.position - catapultLineRight.transform.position;
		rightCatapultToProjectile.direction = catapultToProjectile;
		holdPoint = rightCatapultToProjectile.GetPoint(catapultToProjectile.magnitude + circleRadius);
		catapultLineRight.SetPosition(0, holdPoint);
	}	
	/// <summary>
	/// Point 1 of each band is pinned at its anchor, and the ray origins are fixed here. The bands
	/// therefore assume the anchors do not move afterwards.
	/// </summary>
	void LineRendererSetup(){
		catapultLineLeft.SetPosition(1,catapultLineLeft.transform.position);
		catapultLineRight.SetPosition(1,catapultLineRight.transform.position);
		catapultLineLeft.sortingLayerName = "Foreground";
		catapultLineRight.sortingLayerName = "Foreground";
		catapultLineLeft.sortingOrder = 5;
		catapultLineRight.sortingOrder = 5;
		leftCatapultToProjectile = new Ray(catapultLineLeft.transform.position, Vector3.zero);
		rightCatapultToProjectile = new Ray(catapultLineRight.transform.position, Vector3.zero);
		// Reads the asteroid that createAsteroid set, which is why Start calls that first.
		CircleCollider2D circle = asteroid.collider2D as CircleCollider2D;
		circleRadius = circle.radius / 3f;

	}

}
