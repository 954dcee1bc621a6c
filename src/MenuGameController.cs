/*
 * Runs the main menu scene. Start resets gameplay flags in GameController and Pauser, loads coins,
 * high score and mute state from PlayerPrefs, caches scene objects in static fields and starts the
 * looping theme. MenuClickHandler calls its static methods, which move panels by setting paired
 * "In"/"Out" Animator bools on objects found by name on each call. The Show methods record which
 * single panel is open in four static flags, and Close reads those flags to pick the panel to send
 * out before it brings MainMenu back. The static methods depend on Start having filled the cached
 * fields first.
 */
using UnityEngine;

public class MenuGameController : MonoBehaviour {
	public TextMesh highScoreText;
	public TextMesh highScoreShadow;
	public TextMesh coinsText;
	public TextMesh coinsShadow;
	
	/// <summary>
	/// Renderers for the markers that appear only in the best-run view; Best turns them on and
	/// AllTime turns them off.
	/// </summary>
	static MeshRenderer aliveBest;
	static MeshRenderer bombsBest;
	static MeshRenderer swansBest;
	static MeshRenderer powerupsBest;
	
	static GameObject soonText;
	static GameObject soonShadow;
	
	public AudioClip themeSong;

	/// <summary>
	/// At most one of these is true, because each Show method sets its own flag and clears the
	/// other three; Close reads them but never resets them.
	/// </summary>
	static bool statsVisible = false;
	static bool creditsVisible = false;
	static bool storeVisible = false;
	static bool helpVisible = false;

	public GameObject hand;
	
	// Use this for initialization
	void Start () {
		// Every time the game opens, since play games resets the connection on close.
		Social.localUser.Authenticate(success => {
	    });

		// GetInt returns 0 for a key that was never written, so ads are set up unless a non-zero
		// NoAds value has been stored.
		if(PlayerPrefs.GetInt ("NoAds") == 0) {
			// AdBuddiz Start
			// Set Android publisher key
			AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
			
			// Cache ads to improve user experience
			AdBuddizBinding.CacheAds();
			// AdBuddizBinding End
		}
		
		// The hand prompt stays visible until a purchase is recorded.
		if(PlayerPrefs.GetInt ("HasPurchased") == 0) {
			hand.SetActive(true);
		}
		// Resets the stored ad counter every time the menu loads.
		PlayerPrefs.SetInt ("adCount", 0);

		// This only ever turns mute on; a stored 0 leaves Pauser.muted at whatever value the
		// static already holds.
		if(PlayerPrefs.GetInt("isMuted") == 1) {
			Pauser.muted = true;
		}

		SetObjectPositions();
		
		// Loading the menu resets game state shared across scenes, so the next run starts with 3
		// lives, unpaused and at normal speed.
		GameController.lives = 3;
		GameController.destroyAll = false;
		Pauser.slowed = false;
		Pauser.paused = false;
		
		coinsText.text = PlayerPrefs.GetInt("Coins").ToString ();
		coinsShadow.text = PlayerPrefs.GetInt("Coins").ToString ();
		
		// A stored 120 gives "High Score:120"; the shadow mesh gets the same text so it can draw
		// beneath it.
		highScoreText.text = "High Score:" + PlayerPrefs.GetInt("highScore").ToString ();
		highScoreShadow.text = "High Score:" + PlayerPrefs.GetInt("highScore").ToString ();
		
		// Find returns null for objects that are missing or inactive, so these objects must exist
		// and be active when the menu starts, or the static methods below fail.
		soonText = GameObject.Find("Soon");
		soonShadow = GameObject.Find ("Soon Shadow");
		
		aliveBest = GameObject.Find ("Alive Best").GetComponent<MeshRenderer>();
		bombsBest = GameObject.Find ("Bombs Best").GetComponent<MeshRenderer>();
		swansBest = GameObject.Find ("Swans Best").GetComponent<MeshRenderer>();
		powerupsBest = GameObject.Find ("Powerups Best").GetComponent<MeshRenderer>();

		audio.clip = themeSong;
		audio.loop = true;
		audio.Play();
	}

	/// <summary>
	/// Pins the mute button near the top-right of the screen at any resolution.
	/// </summary>
	private void SetObjectPositions() {
		Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
		// World position of the screen's top-right corner.
		Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
		
		
		GameObject mute = GameObject.Find("MuteButton");
		Vector3 mmPos = mute.transform.position;
		// Insets the button by 1.5 times its vertical half-size on both axes. With the corner at
		// (4, 3) and extents.y of 0.5, the button lands at (3.25, 2.25); z is kept.
		mmPos.y = targetWidth.y - mute.renderer.bounds.extents.y*1.5f;
		mmPos.x = targetWidth.x - mute.renderer.bounds.extents.y*1.5f;
		mute.transform.position = mmPos;
	}
	
	/// <summary>
	/// Uses the objects cached in Start, so it must not be called before Start has run.
	/// </summary>
	public static void ShowSoon() {
		soonText.renderer.enabled = true;
		soonShadow.renderer.enabled = true;
	}
	
	public static void HideSoon() {
		soonText.renderer.enabled = false;
		soonShadow.renderer.enabled = false;
	}
	
	/// <summary>
	/// Sends out the panel whose flag is set, checking credits, stats, help and then store, and in
	/// every case brings MainMenu back in. If no flag is set, only MainMenu animates.
	/// </summary>
	public static void Close() {
		GameObject mainMenu = GameObject.Find ("MainMenu");
		if(creditsVisible) {
			GameObject creditsMenu = GameObject.Find ("Credits");
			creditsMenu.GetComponent<Animator>().SetBool("Out", true);
			creditsMenu.GetComponent<Animator>().SetBool("In", false);
		} else if(statsVisible) {
			GameObject statsMenu = GameObject.Find ("Stats");
			GameObject texts = GameObject.Find ("Texts");
			
			// Stats and Help send the Texts group out when they open, so it is brought back in
			// here.
			texts.GetComponent<Animator>().SetBool("Out", false);
			texts.GetComponent<Animator>().SetBool("In", true);
			
			statsMenu.GetComponent<Animator>().SetBool("Out", true);
			statsMenu.GetComponent<Animator>().SetBool("In", false);
		} else if(helpVisible) {
			GameObject helpMenu = GameObject.Find ("HelpMenu");
			GameObject texts = GameObject.Find ("Texts");
			GameObject dimmer = GameObject.Find ("dimmer");
			GameObject title = GameObject.Find ("Title");


			dimmer.GetComponent<Animator>().SetBool("Out", true);
			dimmer.GetComponent<Animator>().SetBool("In", false);
			
			helpMenu.GetComponent<Animator>().SetBool("Out", true);
			helpMenu.GetComponent<Animator>().SetBool("In", false);
			
			texts.GetComponent<Animator>().SetBool("Out", false);
			texts.GetComponent<Animator>().SetBool("In", true);
			
			title.GetComponent<Animator>().SetBool("Out", false);
			title.GetComponent<Animator>().SetBool("In", true);
		} else if(storeVisible) {
			// After a purchase this hides HandUp. Find returns null when the object is missing or
			// already inactive, and the exception that follows is swallowed.
			if(PlayerPrefs.GetInt ("HasPurchased") != 0) {
				try {
					GameObject.Find ("HandUp").SetActive(false);
				} catch {

				}
			}
			GameObject storeMenu = GameObject.Find ("StoreMenu");
			GameObject title = GameObject.Find ("Title");

			title.GetComponent<Animator>().SetBool("Out", false);
			title.GetComponent<Animator>().SetBool("In", true);
			
			storeMenu.GetComponent<Animator>().SetBool("Out", true);
			storeMenu.GetComponent<Animator>().SetBool("In", false);
		}

		// Runs after whichever branch was taken, and also when none was.
		mainMenu.GetComponent<Animator>().SetBool("Out", false);
		mainMenu.GetComponent<Animator>().SetBool("In", true);
	}
	
	public static void ShowCredits() {
		creditsVisible = true;
		statsVisible = false;
		storeVisible = false;
		helpVisible = false;

		GameObject creditsMenu = GameObject.Find ("Credits");
		GameObject mainMenu = GameObject.Find ("MainMenu");
		
		// Every transition sets both bools, Out true and In false or the reverse, so an Animator
		// never has both set at once.
		mainMenu.GetComponent<Animator>().SetBool("Out", true);
		mainMenu.GetComponent<Animator>().SetBool("In", false);
		
		creditsMenu.GetComponent<Animator>().SetBool("Out", false);
		creditsMenu.GetComponent<Animator>().SetBool("In", true);
	}
	
	public static void ShowStore() {
		creditsVisible = false;
		statsVisible = false;
		storeVisible = true;
		helpVisible = false;

		GameObject storeMenu = GameObject.Find ("StoreMenu");
		GameObject mainMenu = GameObject.Find ("MainMenu");
		GameObject title = GameObject.Find ("Title");

		title.GetComponent<Animator>().SetBool("Out", true);
		title.GetComponent<Animator>().SetBool("In", false);
		
		mainMenu.GetComponent<Animator>().SetBool("Out", true);
		mainMenu.GetComponent<Animator>().SetBool("In", false);
		
		storeMenu.GetComponent<Animator>().SetBool("Out", false);
		storeMenu.GetComponent<Animator>().SetBool("In", true);
		// Opens the store on its purchasable page.
		StoreController.ShowFrontPage(StoreController.PAGE_PURCHASEABLE);
	}
	
	/// <summary>
	/// Shows the best-run view: it turns on the markers and fills the shared stat texts from the
	/// single-run keys.
	/// </summary>
	public static void Best() {
		aliveBest.enabled = true;
		swansBest.enabled = true;
		bombsBest.enabled = true;
		powerupsBest.enabled = true;

		TextMesh stAlive = GameObject.Find ("Alive Text").GetComponent<TextMesh>();
		TextMesh shAlive = GameObject.Find ("Alive Shadow").GetComponent<TextMesh>();
		
		TextMesh stBombs = GameObject.Find ("Bombs Text").GetComponent<TextMesh>();
		TextMesh shBombs = GameObject.Find ("Bombs Shadow").GetComponent<TextMesh>();
		
		TextMesh stSwans = GameObject.Find ("Swans Text").GetComponent<TextMesh>();
		TextMesh shSwans = GameObject.Find ("Swans Shadow").GetComponent<TextMesh>();
		
		TextMesh stPowerups = GameObject.Find ("Powerups Text").GetComponent<TextMesh>();
		TextMesh shPowerups = GameObject.Find ("Powerups Shadow").GetComponent<TextMesh>();
		
		// A stored timeAlive of 42 gives "Alive:42s"; each shadow copies its text so the two stay
		// identical.
		stAlive.text = "Alive:" + PlayerPrefs.GetInt("timeAlive") + "s";
		shAlive.text = stAlive.text;
		
		stBombs.text = "Bombs:" + PlayerPrefs.GetInt("bombsDestroyed");
		shBombs.text = stBombs.text;
		
		stSwans.text = "Swans:" + PlayerPrefs.GetInt("swansKilled");
		shSwans.text = stSwans.text;
		
		stPowerups.text = "Powerups:" + PlayerPrefs.GetInt("powerupsCollected");
		shPowerups.text = stPowerups.text;
	}
	
	/// <summary>
	/// Fills the same texts as Best, but from the All* keys, and hides the best markers.
	/// </summary>
	public static void AllTime() {
		aliveBest.enabled = false;
		swansBest.enabled = false;
		bombsBest.enabled = false;
		powerupsBest.enabled = false;
		
		TextMesh stAlive = GameObject.Find ("Alive Text").GetComponent<TextMesh>();
		TextMesh shAlive = GameObject.Find ("Alive Shadow").GetComponent<TextMesh>();
		
		TextMesh stBombs = GameObject.Find ("Bombs Text").GetComponent<TextMesh>();
		TextMesh shBombs = GameObject.Find ("Bombs Shadow").GetComponent<TextMesh>();
		
		TextMesh stSwans = GameObject.Find ("Swans Text").GetComponent<TextMesh>();
		TextMesh shSwans = GameObject.Find ("Swans Shadow").GetComponent<TextMesh>();
		
		TextMesh stPowerups = GameObject.Find ("Powerups Text").GetComponent<TextMesh>();
		TextMesh shPowerups = GameObject.Find ("Powerups Shadow").GetComponent<TextMesh>();
		
		stAlive.text = "Alive:" + PlayerPrefs.GetInt("AllTimeAlive") + "s";
		shAlive.text = stAlive.text;
		
		stBombs.text = "Bombs:" + PlayerPrefs.GetInt("AllBombsDestroyed");
		shBombs.text = stBombs.text;
		
		stSwans.text = "Swans:" + PlayerPrefs.GetInt("AllSwansKilled");
		shSwans.text = stSwans.text;
		
		stPowerups.text = "Powerups:" + PlayerPrefs.GetInt("AllPowerupsCollected");
		shPowerups.text = stPowerups.text;
	}
	
	/// <summary>
	/// Opens the stats panel and fills its texts from the same single-run keys as Best, leaving the
	/// best markers as they were.
	/// </summary>
	public static void ShowStats() {
		statsVisible = true;
		creditsVisible = false;
		storeVisible = false;
		helpVisible = false;

		GameObject statsMenu = GameObject.Find ("Stats");
		GameObject mainMenu = GameObject.Find ("MainMenu");
		GameObject texts = GameObject.Find ("Texts");
		
		mainMenu.GetComponent<Animator>().SetBool("Out", true);
		mainMenu.GetComponent<Animator>().SetBool("In", false);
		
		texts.GetComponent<Animator>().SetBool("Out", true);
		texts.GetComponent<Animator>().SetBool("In", false);
		
		statsMenu.GetComponent<Animator>().SetBool("Out", false);
		statsMenu.GetComponent<Animator>().SetBool("In", true);
		
		
		TextMesh stAlive = GameObject.Find ("Alive Text").GetComponent<TextMesh>();
		TextMesh shAlive = GameObject.Find ("Alive Shadow").GetComponent<TextMesh>();
		
		TextMesh stBombs = GameObject.Find ("Bombs Text").GetComponent<TextMesh>();
		TextMesh shBombs = GameObject.Find ("Bombs Shadow").GetComponent<TextMesh>();
		
		TextMesh stSwans = GameObject.Find ("Swans Text").GetComponent<TextMesh>();
		TextMesh shSwans = GameObject.Find ("Swans Shadow").GetComponent<TextMesh>();
		
		TextMesh stPowerups = GameObject.Find ("Powerups Text").GetComponent<TextMesh>();
		TextMesh shPowerups = GameObject.Find ("Powerups Shadow").GetComponent<TextMesh>();
		
		stAlive.text = "Alive:" + PlayerPrefs.GetInt("timeAlive") + "s";
		shAlive.text = stAlive.text;
		
		stBombs.text = "Bombs:" + PlayerPrefs.GetInt("bombsDestroyed");
		shBombs.text = stBombs.text;
		
		stSwans.text = "Swans:" + PlayerPrefs.GetInt("swansKilled");
		shSwans.text = stSwans.text;
		
		stPowerups.text = "Powerups:" + PlayerPrefs.GetInt("powerupsCollected");
		shPowerups.text = stPowerups.text;
		
	}

	/// <summary>
	/// Help changes the most objects: title, main menu and texts go out while the help menu and
	/// dimmer come in, and Close reverses all five.
	/// </summary>
	public static void ShowHelp() {
		helpVisible = true;
		creditsVisible = false;
		storeVisible = false;
		statsVisible = false;
		
		GameObject helpMenu= GameObject.Find ("HelpMenu");
		GameObject mainMenu = GameObject.Find ("MainMenu");
		GameObject texts = GameObject.Find ("Texts");
		GameObject title = GameObject.Find ("Title");
		GameObject dimmer = GameObject.Find ("dimmer");
		
		title.GetComponent<Animator>().SetBool("Out", true);
		title.GetComponent<Animator>().SetBool("In", false);
		
		mainMenu.GetComponent<Animator>().SetBool("Out", true);
		mainMenu.GetComponent<Animator>().SetBool("In", false);
		
		texts.GetComponent<Animator>().SetBool("Out", true);
		texts.GetComponent<Animator>().SetBool("In", false);
		
		helpMenu.GetComponent<Animator>().SetBool("Out", false);
		helpMenu.GetComponent<Animator>().SetBool("In", true);

		dimmer.GetComponent<Animator>().SetBool("Out", false);
		dimmer.GetComponent<Animator>().SetBool("In", true);
		
	}
}
