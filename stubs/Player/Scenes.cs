/*
 * The player's scene builders, in place of the engine's scene and prefab files: every object that
 * a script finds or is handed, with the components and tags it asks for and each inspector field
 * wired. Art is blank placeholders: a sprite is only a name, one unit square.
 */
using UnityEngine;

public static class Scenes {
	static readonly string[] stats = { "Alive", "Bombs", "Swans", "Powerups" };

	public static void Build(string level) {
		GameObject camera = Make("Main Camera", null, 0, 0, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		GameObject log = Make("Reporter", null, 0, 0);
		log.AddComponent<Reporter>();
		log.AddComponent<ReporterGUI>();
		if (level == "Splash") {
			Splash();
		} else if (level == "Menu") {
			Menu();
		} else {
			MainScene();
		}
	}

	static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static Sprite Art(string name) {
		return new Sprite { name = name };
	}

	static AudioClip Sound(string name) {
		return new AudioClip { name = name };
	}

	static GameObject Picture(string name, GameObject parent, float x, float y, string tag = "Untagged") {
		GameObject go = Make(name, parent, x, y, tag);
		go.AddComponent<SpriteRenderer>().sprite = Art(name);
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, string text = "") {
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// A panel that starts off the screen holds its animator's Out flag until it is shown.
	static GameObject Panel(string name, GameObject parent, bool hidden = false) {
		GameObject go = Make(name, parent, 0, 0);
		go.AddComponent<Animator>().SetBool("Out", hidden);
		return go;
	}

	static T Button<T>(string name, GameObject parent, float x, float y, string tag = "Untagged") where T : MonoBehaviour, new() {
		GameObject go = Picture(name, parent, x, y, tag);
		go.AddComponent<AudioSource>().clip = Sound("click");
		return go.AddComponent<T>();
	}

	static void MenuButton(string name, GameObject parent, float x, float y, string tag) {
		MenuClickHandler b = Button<MenuClickHandler>(name, parent, x, y, tag);
		b.hoveredSprite = Art(name + " hovered");
		b.clickedSprite = b.selectedSprite = Art(name + " on");
		b.selectedHoveredSprite = Art(name + " on hovered");
		b.canToggle = tag == "Mute";
	}

	static GameObject GameButton(string name, GameObject parent, float x, float y, string tag) {
		GameClickHandler b = Button<GameClickHandler>(name, parent, x, y, tag);
		b.hoveredSprite = Art(name + " hovered");
		b.clickedSprite = b.selectedSprite = Art(name + " on");
		b.selectedHoveredSprite = Art(name + " on hovered");
		b.canToggle = tag == "Mute" || tag == "Pause";
		return b.gameObject;
	}

	static void StoreButton(string name, GameObject parent, float x, float y, string tag) {
		StoreClickHandler b = Button<StoreClickHandler>(name, parent, x, y, tag);
		b.usesImage = true;
		b.hoveredSprite = Art(name + " hovered");
	}

	static void CoinButton(string name, GameObject parent, float x, float y, string bundle) {
		Button<CoinPurchaser>(name, parent, x, y).bundleValue = bundle;
	}

	static SpriteRenderer Purchased(string name, GameObject parent, float x, float y) {
		return Picture(name, parent, x, y).GetComponent<SpriteRenderer>();
	}

	static void Splash() {
		Picture("Logo", null, 0, 0);
		Make("Splash", null, 0, 0).AddComponent<Splash>();
		Make("Bridge", null, 0, 0).AddComponent<NativeBridge>();
	}

	static void Menu() {
		Picture("Title", null, 0, 3.8f).AddComponent<Animator>();
		GameObject texts = Panel("Texts", null);
		TextMesh coins = Text("Coins Text", texts, -2, 4.6f);
		TextMesh coinsShadow = Text("Coins Shadow", texts, -2, 4.6f);
		TextMesh high = Text("High Score Text", texts, 0, 2.8f);
		TextMesh highShadow = Text("High Score Shadow", texts, 0, 2.8f);

		GameObject main = Panel("MainMenu", null);
		MenuButton("Start", main, 0, 1.5f, "Start Button");
		MenuButton("StatsButton", main, -1.5f, 0, "Stats Button");
		MenuButton("Store", main, 0, 0, "Store Button");
		MenuButton("Help", main, 1.5f, 0, "Help");
		MenuButton("About", main, -1.5f, -1.5f, "About");
		MenuButton("Rate", main, 0, -1.5f, "Rate Button");
		MenuButton("Share", main, 1.5f, -1.5f, "Share Button");
		MenuButton("Leaderboards", main, -1, -3, "Leaderboards");
		MenuButton("Achievements", main, 1, -3, "Achievements");
		MenuButton("GooglePlus", main, -1.5f, -4.3f, "Google");
		MenuButton("Twitter", main, 0, -4.3f, "Twitter");
		MenuButton("Facebook", main, 1.5f, -4.3f, "Facebook");
		MenuButton("MuteButton", null, 2.5f, 4.5f, "Mute");
		Text("Soon", null, 0, 0.7f, "Coming soon").GetComponent<MeshRenderer>().enabled = false;
		Text("Soon Shadow", null, 0, 0.7f, "Coming soon").GetComponent<MeshRenderer>().enabled = false;
		GameObject hand = Picture("HandUp", null, 0.8f, -0.6f);
		hand.SetActive(false);

		GameObject statsPanel = Panel("Stats", null, true);
		for (int i = 0; i < stats.Length; i++) {
			Text(stats[i] + " Text", statsPanel, -0.5f, 2 - i);
			Text(stats[i] + " Shadow", statsPanel, -0.5f, 2 - i);
			Text(stats[i] + " Best", statsPanel, 1.8f, 2 - i, "Best!").GetComponent<MeshRenderer>().enabled = false;
		}
		MenuButton("AllTime", statsPanel, -1, -2.5f, "All Time");
		MenuButton("Best", statsPanel, 1, -2.5f, "Best");
		MenuButton("StatsClose", statsPanel, 2.5f, 3.5f, "Close");

		GameObject credits = Panel("Credits", null, true);
		Text("Credits Text", credits, 0, 1, "Credits");
		MenuButton("License", credits, 0, -1, "License");
		MenuButton("CreditsClose", credits, 2.5f, 3.5f, "Close");

		GameObject help = Panel("HelpMenu", null, true);
		Text("Help Text", help, 0, 1, "Pull the slingshot back and let go: hit the bombs before they land.");
		MenuButton("HelpClose", help, 2.5f, 3.5f, "Close");
		Picture("dimmer", null, 0, 0).AddComponent<Animator>().SetBool("Out", true);

		Store();
		GameObject controller = Make("MenuController", null, 0, 0);
		controller.AddComponent<AudioSource>();
		controller.AddComponent<Pauser>();
		MenuGameController menu = controller.AddComponent<MenuGameController>();
		menu.coinsText = coins;
		menu.coinsShadow = coinsShadow;
		menu.highScoreText = high;
		menu.highScoreShadow = highShadow;
		menu.themeSong = Sound("theme");
		menu.hand = hand;
	}

	// The store's pages; StoreController comes last, so that the upgrade buttons' Start has set
	// the prefs a game reads before it hides their page.
	static void Store() {
		GameObject store = Panel("StoreMenu", null, true);
		GameObject front = Panel("FrontPage", store);
		GameObject purchaseable = Make("Purchaseable", front, 0, 0);
		StoreButton("UpgradesButton", purchaseable, 0, 1.5f, "Upgrades");
		StoreButton("PowerupsButton", purchaseable, 0, 0, "Powerups");
		StoreButton("CoinsButton", purchaseable, 0, -1.5f, "Coins");
		Picture("ArrowHand", purchaseable, 2, 0);
		GameObject inGame = Make("InGame", front, 0, 0);
		CoinButton("NoAds", inGame, -1, 1.5f, "noads");
		CoinButton("TryAgain", inGame, 1, 1.5f, "tryagain");
		Button<ButtonPress>("MoreLives", inGame, -1, 0, "Upgrades");
		Button<ButtonPress>("MorePowerups", inGame, 1, 0, "Powerups");
		Button<ButtonPress>("FreeCoins", inGame, 0, -1.5f, "Ads");
		Picture("PowerupHand", inGame, 2, 0);

		GameObject upgrades = Make("Upgrades", store, 0, 0);
		GameObject objects = Make("Objects", upgrades, 0, 0);
		StoreButton("DoublePower", objects, 0, 1, "DoublePower");
		StoreButton("FacebookLike", objects, 0, -1, "Facebook");
		Picture("PurchasedDouble", objects, 1.5f, 1);
		Picture("PurchasedLike", objects, 1.5f, -1);
		GameObject lives = Make("LivesStore", upgrades, 0, 0);
		StoreButton("FourLives1", lives, 0, 1.5f, "FourLives1");
		StoreButton("FourLives3", lives, 0, 0, "FourLives3");
		StoreButton("FourLivesEvery", lives, 0, -1.5f, "FourLivesEvery");
		Text("FourLivesAmount", lives, 0, 3, "x0");
		Text("FourLivesShadow", lives, 0, 3, "x0");
		Picture("PurchasedLife", lives, 1.5f, -1.5f);
		GameObject shield = Make("ShieldStore", upgrades, 0, 0);
		StoreButton("Shield1", shield, 0, 1.5f, "Shield1");
		StoreButton("Shield3", shield, 0, 0, "Shield3");
		StoreButton("Shield5", shield, 0, -1.5f, "Shield5");
		Text("ShieldAmount", shield, 0, 3, "x0");
		Text("ShieldShadow", shield, 0, 3, "x0");

		GameObject powerups = Make("Powerups", store, 0, 0);
		TextMesh percentage = Text("PercentageAmount", powerups, 1.5f, 1.5f);
		TextMesh percentageShadow = Text("PercentageShadow", powerups, 1.5f, 1.5f);
		Text("ShieldDurationAmount", powerups, 1.5f, 0);
		Text("ShieldDurationShadow", powerups, 1.5f, 0);
		Text("TimeDurationAmount", powerups, 1.5f, -1.5f);
		Text("TimeDurationShadow", powerups, 1.5f, -1.5f);
		UpgradePercentage chance = Button<UpgradePercentage>("PercentageUpgrade", powerups, -1, 1.5f);
		chance.Twenty = Art("20%");
		chance.Thirty = Art("30%");
		chance.Fourty = Art("40%");
		chance.Fifty = Art("50%");
		chance.Ninety = Art("90%");
		chance.purchased = Purchased("PercentagePurchased", powerups, -2.5f, 1.5f);
		chance.amount = percentage;
		chance.shadow = percentageShadow;
		UpgradeShield shieldTime = Button<UpgradeShield>("ShieldUpgrade", powerups, -1, 0);
		shieldTime.Six = Art("6s");
		shieldTime.Eight = Art("8s");
		shieldTime.Ten = Art("10s");
		shieldTime.purchased = Purchased("ShieldPurchased", powerups, -2.5f, 0);
		UpgradeTime slowTime = Button<UpgradeTime>("TimeUpgrade", powerups, -1, -1.5f);
		slowTime.Six = Art("6s");
		slowTime.Eight = Art("8s");
		slowTime.Ten = Art("10s");
		slowTime.purchased = Purchased("TimePurchased", powerups, -2.5f, -1.5f);
		Picture("PercentageHand", powerups, 2.5f, 1.5f);

		GameObject coinsPage = Make("CoinsPage", store, 0, 0);
		GameObject small = Make("SmallCoins", coinsPage, 0, 0);
		CoinButton("Coins2000", small, 0, 1.5f, "2000");
		CoinButton("Coins5000", small, 0, 0, "5000");
		CoinButton("Coins10000", small, 0, -1.5f, "10000");
		GameObject large = Make("LargeCoins", coinsPage, 0, 0);
		CoinButton("Coins30000", large, 0, 1.5f, "30000");
		CoinButton("Coins50000", large, 0, 0, "50000");
		CoinButton("Coins100000", large, 0, -1.5f, "100000");
		StoreButton("Left", store, -2.5f, -3.5f, "Left");
		StoreButton("Right", store, 2.5f, -3.5f, "Right");
		StoreButton("StoreClose", store, 2.5f, 3.5f, "Close");
		Make("StoreController", null, 0, 0).AddComponent<StoreController>();
	}

	static GameObject Bomb(string name, int value, GameObject explosion, TextMesh points) {
		GameObject go = Picture(name, null, 0, 0, name);
		go.AddComponent<CircleCollider2D>().enabled = false;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<Animator>();
		GameObject sparks = Make("Sparks", go, 0, 0.5f);
		sparks.AddComponent<Renderer>();
		ParticleSystem fuse = sparks.AddComponent<ParticleSystem>();
		sparks.AddComponent<SetParticleSortingLayer>().sortingLayerName = "Foreground";
		Explode explode = go.AddComponent<Explode>();
		explode.explosion = explosion;
		explode.effects = new[] { fuse };
		explode.ballValue = value;
		explode.points = points;
		return Engine.Asset(go);
	}

	static GameObject Powerup(string name, string tag, GameObject explosion, TextMesh points) {
		GameObject go = Picture(name, null, 0, 0, tag);
		go.AddComponent<CircleCollider2D>().enabled = false;
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<AudioSource>();
		PowerupHit hit = go.AddComponent<PowerupHit>();
		hit.explosion = explosion;
		hit.effects = new ParticleSystem[0];
		hit.points = points;
		hit.clip = Sound(name);
		return Engine.Asset(go);
	}

	static GameObject Prop(string name, bool isSwan) {
		GameObject go = Picture(name, null, 0, 0);
		if (isSwan) {
			go.AddComponent<PolygonCollider2D>();
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			go.AddComponent<Animator>();
			go.AddComponent<AudioSource>().clip = Sound(name);
		}
		go.AddComponent<PropMovement>().isSwan = isSwan;
		return Engine.Asset(go);
	}

	static void MainScene() {
		TextMesh points = Text("Points", null, 0, 0);
		SetSortingLayer layer = points.gameObject.AddComponent<SetSortingLayer>();
		layer.sortingLayerName = "Foreground";
		layer.sortingOrder = 10;
		Engine.Asset(points.gameObject);
		GameObject explosion = Picture("Explosion", null, 0, 0);
		explosion.AddComponent<Rotate>();
		Engine.Asset(explosion);

		GameObject rock = Picture("Projectile", null, 0, -3, "Damager");
		rock.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		rock.AddComponent<CircleCollider2D>();
		rock.AddComponent<EdgeCollider2D>();
		rock.AddComponent<Rigidbody2D>().isKinematic = true;
		rock.AddComponent<SpringJoint2D>().frequency = 2;
		rock.AddComponent<AudioSource>().clip = Sound("stretch");
		rock.AddComponent<AsteroidTouch>().maxStretch = 1.5f;
		Engine.Asset(rock);

		SoundPlayer music = Make("Music", null, 0, 0).AddComponent<SoundPlayer>();
		music.gameObject.AddComponent<AudioSource>();
		music.clip1 = Sound("song 1");
		music.clip2 = Sound("song 2");
		music.clip3 = Sound("song 3");
		Make("Pauser", null, 0, 0).AddComponent<Pauser>();
		GameObject ground = Picture("Ground", null, 0, -5.5f, "ground");
		ground.transform.localScale = new Vector3(8, 1, 1);
		ground.AddComponent<BoxCollider2D>();
		ground.AddComponent<BombDestroyer>();
		GameObject wall = Picture("ShieldWall", null, 0, -4.2f, "ground");
		wall.transform.localScale = new Vector3(1, 0.2f, 1);
		wall.AddComponent<BoxCollider2D>();
		wall.SetActive(false);

		GameObject catapult = Picture("Catapult", null, 0, -3);
		catapult.AddComponent<Rigidbody2D>().isKinematic = true;
		PoolingScript pool = catapult.AddComponent<PoolingScript>();
		pool.pooledObject = rock;
		pool.pooledAmount = 5;
		ProjectileDragging sling = catapult.AddComponent<ProjectileDragging>();
		sling.catapultLineLeft = Make("BandLeft", catapult, -0.4f, 0.3f).AddComponent<LineRenderer>();
		sling.catapultLineRight = Make("BandRight", catapult, 0.4f, 0.3f).AddComponent<LineRenderer>();

		PropGenerator props = Make("PropGenerator", null, 4, 0).AddComponent<PropGenerator>();
		props.smallCloud = Prop("SmallCloud", false);
		props.mediumCloud = Prop("MediumCloud", false);
		props.largeCloud = Prop("LargeCloud", false);
		props.swan = Prop("Swan", true);
		props.quacky = Prop("Quacky", true);

		for (int i = 1; i <= 4; i++) {
			Picture("Life_" + i, null, -3 + 0.5f * i, 4.6f);
		}
		Text("High Score Value", null, -2.5f, 3.8f);
		GameButton("Pause", null, 2.5f, 4.5f, "Pause");
		GameButton("MuteButton", null, 2.5f, 3.5f, "Mute");
		GameButton("ShieldButton", null, 2.5f, -4.5f, "Shield");
		Text("ShieldAmount", null, 2.5f, -4, "0");

		GameController game = Make("GameController", null, 0, 0).AddComponent<GameController>();
		game.gameObject.AddComponent<AudioSource>().clip = Sound("coins");
		game.timerText = Text("Timer", null, 0, 4.2f);
		game.scoreText = Text("Score", null, 0, 4.6f);
		game.scoreText.gameObject.AddComponent<Animator>();
		game.livesText = Text("Lives", null, -2, 4.2f);
		TextMesh multiplier = Text("Multiplier", null, 0, 2);
		multiplier.GetComponent<MeshRenderer>().enabled = false;
		multiplier.gameObject.AddComponent<Animator>();
		game.multiplerText = multiplier.gameObject;
		game.ball = Bomb("Bomb", 10, explosion, points);
		game.destroyPower = Bomb("TNT", 20, explosion, points);
		game.lifePower = Powerup("LifePowerup", "Life Powerup", explosion, points);
		game.timePower = Powerup("TimePowerup", "Time Powerup", explosion, points);
		game.lostHeart = Art("lost heart");
		game.filledHeart = Art("heart");
		game.shield = wall;

		GameObject dimmer = Picture("dimmer", null, 0, 0);
		GameObject texts = Make("DimmerTexts", dimmer, 0, 0);
		TextMesh[] shown = new TextMesh[4], shadows = new TextMesh[4];
		MeshRenderer[] best = new MeshRenderer[4];
		for (int i = 0; i < stats.Length; i++) {
			shown[i] = Text(stats[i] + " Text", texts, -0.5f, 2 - i);
			shown[i].gameObject.AddComponent<Animator>();
			shadows[i] = Text(stats[i] + " Shadow", texts, -0.5f, 2 - i);
			best[i] = Text(stats[i] + " Best", texts, 1.8f, 2 - i, "Best!").GetComponent<MeshRenderer>();
			best[i].enabled = false;
		}
		game.aliveText = shown[0];
		game.bombsText = shown[1];
		game.swansText = shown[2];
		game.powerupsText = shown[3];
		game.aliveTextShadow = shadows[0];
		game.bombsShadow = shadows[1];
		game.swansShadow = shadows[2];
		game.powerupsShadow = shadows[3];
		game.aliveBest = best[0];
		game.bombsBest = best[1];
		game.swansBest = best[2];
		game.powerupsBest = best[3];
		game.coinsText = Text("Coins Text", texts, -2, 3.2f);
		game.coinsTextShadow = Text("Coins Shadow", texts, -2, 3.2f);
		game.gameOverText = Text("Game Over", texts, 0, 3.5f, "Game Over").gameObject;
		game.gameOverText.SetActive(false);
		game.highScoreText = Text("New High Score", texts, 0, 2.8f, "New High Score!").gameObject;
		game.highScoreText.SetActive(false);
		game.fourLives = GameButton("FourLives", dimmer, 0, -2, "FourLives");
		Text("ContinueValue", game.fourLives, 0.8f, 0);
		game.dimmer = dimmer;
		GameButton("Replay", dimmer, -1.2f, -3.5f, "Start Button");
		GameButton("Menu", dimmer, 1.2f, -3.5f, "Menu Button");
	}
}
