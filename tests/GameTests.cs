/*
 * Plays the Main scene end to end through the Play base class. Each test starts the scene with
 * prefs given as name and value pairs, then drives it with text commands such as click, press,
 * move, release, key and wait. It then checks the texts and sprites shown, the saved prefs, the
 * static fields of GameController and Pauser, and the lines printed by the services. Static state
 * such as GameController.lives is read, and sometimes set, directly between commands.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play {
	// A shield bought beforehand keeps the bombs off the ground while the levels rise.
	[Fact]
	public void GameStartsWithLivesAndBombsAndRaisesTheMultiplier() {
		Start("Main", ("ShieldAmount", 1), ("highScore", 40), ("PowerupPercentage", 90));
		PlayerPrefs.SetFloat("ShieldDuration", 30);
		Assert.Equal("LIVES:3", Text("Lives"));
		Assert.Equal("lost heart", Sprite("Life_4"));
		Assert.Equal("40", Text("High Score Value"));
		Assert.Equal("1", Text("ShieldAmount"));
		Do("click ShieldButton", "wait 1.1");
		Assert.True(Find("Bomb(Clone)").transform.position.y > 5);
		Do("wait 9");
		// About 10 s in (1.1 + 9), the multiplier has reached 2x.
		Assert.Equal("2x", Text("Multiplier"));
		Assert.True(Flag("Multiplier", "showMultiplier"));
		Assert.Equal(3, GameController.lives);
		// With PowerupPercentage at 90, one of the three powerups should appear within 5 more
		// seconds.
		WaitUntil(() => Find("TNT(Clone)") != null || Find("LifePowerup(Clone)") != null || Find("TimePowerup(Clone)") != null, 5);
	}

	[Fact]
	public void FourLifeStartsAreSpentButTheAlwaysPurchaseIsNot() {
		Start("Main", ("StartFourLivesAmount", 2));
		// Two stored four-life starts give this game 4 lives and leave 1.
		Assert.Equal(4, GameController.lives);
		Assert.Equal("heart", Sprite("Life_4"));
		Assert.Equal(1, PlayerPrefs.GetInt("StartFourLivesAmount"));
		// A negative count, here -5, still gives 4 lives but is not decremented.
		Start("Main", ("StartFourLivesAmount", -5));
		Assert.Equal(4, GameController.lives);
		Assert.Equal(-5, PlayerPrefs.GetInt("StartFourLivesAmount"));
	}

	[Fact]
	public void SlingshotLaunchesTheProjectileAndLetsItGo() {
		Start("Main");
		// Counts the active projectile clones: 2 after the first launch (the flying one and a
		// fresh one), then 3 after the second.
		System.Func<int> projectiles = () => System.Linq.Enumerable.Count(Engine.SceneObjects, o => o.name == "Projectile(Clone)" && o.activeInHierarchy);
		Do("press Projectile(Clone)", "move 0 -4.2");
		GameObject rock = Find("Projectile(Clone)");
		// The rock follows the pointer to y -4.2, compared to 3 decimal places.
		Assert.Equal(-4.2f, rock.transform.position.y, 3);
		Assert.True(rock.audio.isPlaying);
		Do("wait 0.02");
		Assert.True(Find("BandLeft").GetComponent<LineRenderer>().positions[0].y < -4);
		// 0.04 s after release the body is dynamic but the spring still holds it; by 0.34 s the
		// joint is gone and the rock climbs faster than 5.
		Do("release", "wait 0.04");
		Assert.False(rock.rigidbody2D.isKinematic);
		Assert.NotNull(rock.GetComponent<SpringJoint2D>());
		Do("wait 0.3");
		Assert.Null(rock.GetComponent<SpringJoint2D>());
		Assert.True(rock.GetComponent<EdgeCollider2D>().enabled);
		Assert.True(rock.rigidbody2D.velocity.y > 5);
		Assert.Equal(2, projectiles());
		// A tap on the projectile in flight brings no other.
		Engine.Send(rock, "OnMouseDown");
		Engine.Send(rock, "OnMouseUp");
		Do("wait 0.2");
		Assert.Equal(2, projectiles());
		Assert.True(Find("BandLeft").GetComponent<LineRenderer>().positions[0].y > -3.5f);
		// A full pull straight down stays clear of the ground and shoots too.
		Do("press Projectile(Clone)", "move 0 -8", "wait 0.1", "release", "wait 0.3");
		Assert.Equal(3, projectiles());
	}

	[Fact]
	public void DoublePowerStiffensTheSpring() {
		Start("Main", ("DoublePower", 1));
		Assert.Equal(6, Find("Projectile(Clone)").GetComponent<SpringJoint2D>().frequency);
	}

	[Fact]
	public void HitBombScoresShowsPointsAndExplodes() {
		Start("Main");
		Do("wait 1");
		GameObject bomb = Find("Bomb(Clone)");
		Shoot(bomb);
		// This uses Unity's == on GameObject, where a destroyed object equals null; Assert.Null
		// checks the plain reference and would fail here.
		Assert.True(bomb == null);
		// One bomb hit is worth 10, shown both in the score and in the floating points.
		Assert.Equal("10", Text("Score"));
		Assert.Equal("10", Text("Points(Clone)"));
		Assert.Equal(1, GameController.bombsDestroyed);
		Assert.NotNull(Find("Explosion(Clone)"));
	}

	[Fact]
	public void HitTntBlowsUpEveryBombScoringEach() {
		Start("Main");
		// After 3 s two bombs are falling, and the TNT destroys both.
		Do("wait 3");
		Shoot(Spawn(g => g.destroyPower, 0, 1));
		Assert.Null(Find("Bomb(Clone)"));
		Assert.Equal(2, GameController.bombsDestroyed);
		Assert.Equal(1, GameController.powerupsCollected);
		Assert.Equal("40", Text("Score"));
	}

	[Fact]
	public void LifePowerupAddsALife() {
		Start("Main");
		GameController.lives = 2;
		Shoot(Spawn(g => g.lifePower, 0, 1));
		Assert.Equal(3, GameController.lives);
		Assert.Equal("heart", Sprite("Life_3"));
		Assert.Equal(1, GameController.powerupsCollected);
	}

	[Fact]
	public void TimePowerupSlowsForTimeDurationThenEnds() {
		Start("Main");
		// This is set before the powerup is hit, so slow time lasts 3 s: still on 2.4 s after the
		// hit and off by 3.0 s.
		PlayerPrefs.SetFloat("TimeDuration", 3);
		Do("wait 1");
		Shoot(Spawn(g => g.timePower, 0, 1));
		Assert.True(Pauser.slowed);
		Assert.Equal(0.01f, Find("Bomb(Clone)").rigidbody2D.gravityScale);
		Assert.True(Flag("Bomb(Clone)", "Slowed"));
		Do("wait 2.4");
		Assert.True(Pauser.slowed);
		Do("wait 0.6");
		Assert.False(Pauser.slowed);
	}

	[Fact]
	public void BombOnTheGroundCostsALifeWithoutScore() {
		Start("Main");
		// A bomb left alone lands within 8 s and takes one of the 3 lives.
		WaitUntil(() => GameController.lives == 2, 8);
		Assert.Equal("lost heart", Sprite("Life_3"));
		Assert.Equal("0", Text("Score"));
		Assert.Equal(0, GameController.bombsDestroyed);
		Assert.NotNull(Find("Explosion(Clone)"));
		// A life powerup spawned at y -4.7, down by the ground, vanishes and gives no life.
		Spawn(g => g.lifePower, 2, -4.7f);
		Do("wait 0.1");
		Assert.Null(Find("LifePowerup(Clone)"));
		Assert.Equal(2, GameController.lives);
	}

	[Fact]
	public void PauseStopsTimeAndShowsThisGame() {
		Start("Main", ("Coins", 70));
		Do("wait 2", "click Pause");
		// Pausing sets timeScale to 0, so the bomb's height holds over the next second; the alive
		// time shows the 2 s played.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("70", Text("Coins Text"));
		Assert.Equal("Alive:2s", Text("Alive Text"));
		Vector3 bomb = Find("Bomb(Clone)").transform.position;
		Do("wait 1");
		Assert.Equal(bomb.y, Find("Bomb(Clone)").transform.position.y);
		// A second click resumes the game; the key P then pauses it again.
		Do("click Pause");
		Assert.Null(Find("dimmer"));
		Do("key P");
		Assert.NotNull(Find("dimmer"));
	}

	[Fact]
	public void EveryThirdPauseShowsAnAdUnlessNoAds() {
		Start("Main");
		// Each P toggles the pause, so presses 1, 3 and 5 pause; the ad comes with the third
		// pause, on the fifth press.
		Do("key P", "key P", "key P", "key P");
		Assert.DoesNotContain("ads: an ad was shown", Printed);
		Do("key P");
		Assert.Contains("ads: an ad was shown", Printed);
		Start("Main", ("NoAds", 1), ("adCount", 0));
		Do("key P", "key P", "key P", "key P", "key P");
		// Splitting into n parts means n - 1 occurrences; one, the ad shown above, means the NoAds
		// game showed none.
		Assert.Equal(1, Printed.Split("ads: an ad was shown").Length - 1);
	}

	[Fact]
	public void GameOverSavesBestsAndCountsUpCoins() {
		Start("Main", ("Coins", 100), ("TryAgainAmount", 2), ("AllTimeAlive", 5));
		Do("wait 1");
		Shoot(Find("Bomb(Clone)"));
		WaitUntil(() => GameController.lives == 0, 12);
		Do("wait 0.02");
		Assert.NotNull(Find("Game Over"));
		Assert.NotNull(Find("New High Score"));
		Assert.Equal("2", Text("ContinueValue"));
		Assert.Equal(10, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("bombsDestroyed"));
		int alive = PlayerPrefs.GetInt("timeAlive");
		Assert.Equal(5 + alive, PlayerPrefs.GetInt("AllTimeAlive"));
		// Expected coins: 100 stored, plus 1 destroyed bomb, plus the seconds alive, plus 10
		// points / 10.
		int coins = 100 + 1 + alive + 1;
		Do("wait 6");
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(coins.ToString(), Text("Coins Text"));
		Do("click Menu", "wait 0.1", "click Leaderboards");
		Assert.Contains("YOUR_LEADERBOARD_ID_HIGH_SCORE: ", Printed);
	}

	[Fact]
	public void ContinueSpendsOneForFourLivesElseAsksTheStore() {
		Start("Main", ("TryAgainAmount", 1));
		WaitUntil(() => GameController.lives == 0, 12);
		Do("wait 0.02", "click FourLives");
		// The one stored continue is spent: 0 left, 4 lives, and the game over panel and dimmer
		// are gone.
		Assert.Equal(0, PlayerPrefs.GetInt("TryAgainAmount"));
		Assert.Equal(4, GameController.lives);
		Assert.Null(Find("Game Over"));
		Assert.Null(Find("dimmer"));
		// The bombs that the game over blew up scored nothing, the last game's levels stopped
		// rising, and a TNT counts again.
		Do("wait 2");
		Assert.Equal("0", Text("Score"));
		Assert.Equal(1, GameController.timeMultiplier);
		Shoot(Spawn(g => g.destroyPower, 0, 1));
		Assert.Equal(1, GameController.powerupsCollected);
		WaitUntil(() => GameController.lives == 0, 20);
		Do("wait 0.02");
		Assert.Null(Find("FourLives"));
		// The second game over pays only what the first did not.
		Do("wait 6");
		// Reads the seconds after the TIME ALIVE: prefix of the timer text.
		int alive = int.Parse(Text("Timer").Substring("TIME ALIVE:".Length));
		// This is the same sum as at the first game over: seconds alive, bombs, powerups and score
		// / 10.
		int coins = alive + GameController.bombsDestroyed + GameController.powerupsCollected + int.Parse(Text("Score")) / 10;
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
		// A new game with no continues sends FourLives to billing, which prints the purchase as
		// not paid, and the lives stay at 0.
		Start("Main");
		WaitUntil(() => GameController.lives == 0, 12);
		Do("wait 0.02", "click FourLives");
		Assert.Contains("billing: com.slingshot.tryagain not paid", Printed);
		Assert.Equal(0, GameController.lives);
	}

	[Fact]
	public void ShieldSpansTheScreenForItsDuration() {
		Start("Main", ("ShieldAmount", 2));
		PlayerPrefs.SetFloat("ShieldDuration", 3);
		Do("click ShieldButton");
		// Two shields become one; the wall's half width is 3, and it lasts the 3 s set above:
		// present at 2.9 s, gone at 3.1 s.
		Assert.Equal(1, PlayerPrefs.GetInt("ShieldAmount"));
		Assert.Equal("1", Text("ShieldAmount"));
		Assert.Equal(3, Find("ShieldWall").renderer.bounds.extents.x, 3);
		Do("wait 2.9");
		Assert.NotNull(Find("ShieldWall"));
		Do("wait 0.2");
		Assert.Null(Find("ShieldWall"));
	}

	[Fact]
	public void ShieldWithNoneLeftDoesNothing() {
		Start("Main");
		Do("click ShieldButton");
		Assert.Null(Find("ShieldWall"));
		Assert.Equal("0", Text("ShieldAmount"));
	}

	[Fact]
	public void MenuButtonClearsPauseShowsAdAndLoadsMenu() {
		Start("Main");
		Do("click Pause", "click Menu");
		// Level 1 is the menu; leaving also clears the pause and shows an ad.
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Pauser.paused);
		Assert.Contains("ads: an ad was shown", Printed);
	}

	[Fact]
	public void CloudsCrossAndLeaveAndAHitSwanFalls() {
		Start("Main");
		WaitUntil(() => Find("Swan(Clone)") != null, 40);
		GameObject swan = Find("Swan(Clone)");
		// A hit swan is counted, starts falling with gravity 1 and goes quiet.
		Shoot(swan, -2);
		Assert.Equal(1, GameController.swansKilled);
		Assert.True(Flag("Swan(Clone)", "isHit"));
		Assert.Equal(1, swan.rigidbody2D.gravityScale);
		Assert.False(swan.audio.isPlaying);
		GameObject cloud = Find("SmallCloud(Clone)") ?? Find("MediumCloud(Clone)") ?? Find("LargeCloud(Clone)");
		float x = cloud.transform.position.x;
		Do("wait 0.5");
		Assert.NotEqual(x, cloud.transform.position.x);
		// cloud == null uses Unity's ==, so this waits up to 30 s for the cloud to be destroyed.
		WaitUntil(() => cloud == null, 30);
	}

	[Fact]
	public void UnlockedDuckFliesToo() {
		Start("Main", ("UnlockedQuacky", 1));
		WaitUntil(() => Find("Quacky(Clone)") != null, 90);
	}

	[Fact]
	public void HelpersSetLayersSpinAndPlayMusic() {
		Start("Main");
		Do("wait 1.1");
		Assert.Equal("Foreground", Find("Sparks").renderer.sortingLayerName);
		AudioSource music = Find("Music").audio;
		Assert.True(music.isPlaying && music.loop);
		Assert.StartsWith("song", music.clip.name);
		Shoot(Find("Bomb(Clone)"));
		// The explosion is given a spin about y, and the points sit on the Foreground layer at
		// order 10.
		Assert.True(Find("Explosion(Clone)").transform.eulerAngles.y > 0);
		Renderer points = Find("Points(Clone)").renderer;
		Assert.Equal("Foreground", points.sortingLayerName);
		Assert.Equal(10, points.sortingOrder);
	}
}
