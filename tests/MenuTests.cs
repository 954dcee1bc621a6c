/*
 * Tests for the splash and menu scenes. Each test starts a scene with chosen saved prefs and
 * drives it with click, wait and key commands. It then checks saved prefs, on-screen text, sprites
 * and Animator flags. It also checks the lines printed to the console, where ad, billing, log and
 * phone-bridge calls are captured. Mute is checked across a scene change, since it must survive
 * the switch through prefs and static state.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void SplashGrantsContinuesOnFirstLaunchAndOpensMenu() {
		Start("Splash");
		// With empty prefs the splash grants three continues and counts this as the first play.
		Assert.Equal(3, PlayerPrefs.GetInt("TryAgainAmount"));
		Assert.Equal(1, PlayerPrefs.GetInt("TimesPlayed"));
		Assert.True(PlayGamesPlatform.activated);
		// Start already waited 0.02 s, so the splash is still on level 0 at 1.42 s and has moved
		// to level 1 by 1.62 s.
		Do("wait 1.4");
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SplashGrantsNoContinuesOnLaterLaunches() {
		// With TimesPlayed at 4 the count rises to 5, and the saved TryAgainAmount of 1 is left as
		// it was.
		Start("Splash", ("TimesPlayed", 4), ("TryAgainAmount", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("TryAgainAmount"));
		Assert.Equal(5, PlayerPrefs.GetInt("TimesPlayed"));
	}

	[Fact]
	public void MenuShowsCoinsHighScoreHintAndPlaysTheme() {
		Start("Menu", ("Coins", 120), ("highScore", 55));
		Assert.Equal("120", Text("Coins Text"));
		Assert.Equal("High Score:55", Text("High Score Shadow"));
		Assert.NotNull(Find("HandUp"));
		// Ad caching is printed only when NoAds is unset; the next test checks the reverse.
		Assert.Contains("ads: cached", Printed);
		AudioSource theme = Find("MenuController").GetComponent<AudioSource>();
		Assert.True(theme.isPlaying && theme.loop);
		Assert.Equal("theme", theme.clip.name);
	}

	[Fact]
	public void MenuAfterPurchasesHasNoAdsNoHintAndStaysMuted() {
		// Mute starts from the saved isMuted pref, so both the static flag and the button sprite
		// show it.
		Start("Menu", ("NoAds", 1), ("PowerupLevel", 1), ("isMuted", 1));
		Assert.DoesNotContain("ads: cached", Printed);
		Assert.Null(Find("HandUp"));
		Assert.True(Pauser.muted);
		Assert.Equal("MuteButton on", Sprite("MuteButton"));
	}

	[Fact]
	public void PanelsOpenAndCloseWithTheirFigures() {
		Start("Menu", ("timeAlive", 42), ("AllTimeAlive", 100), ("AllSwansKilled", 6));
		Do("click StatsButton");
		Assert.True(Flag("Stats", "In") && Flag("MainMenu", "Out") && Flag("Texts", "Out"));
		Assert.Equal("Alive:42s", Text("Alive Text"));
		// AllTime swaps the figures to the totals and hides the best-score marker; Best swaps them
		// back.
		Do("click AllTime");
		Assert.Equal("Alive:100s", Text("Alive Shadow"));
		Assert.Equal("Swans:6", Text("Swans Text"));
		Assert.False(Find("Alive Best").GetComponent<MeshRenderer>().enabled);
		Do("click Best");
		Assert.Equal("Alive:42s", Text("Alive Text"));
		Assert.True(Find("Swans Best").GetComponent<MeshRenderer>().enabled);
		Do("click StatsClose");
		Assert.True(Flag("Stats", "Out") && Flag("MainMenu", "In") && Flag("Texts", "In"));
		Do("click About");
		Assert.True(Flag("Credits", "In") && Flag("MainMenu", "Out"));
		Do("click CreditsClose");
		Assert.True(Flag("Credits", "Out") && Flag("MainMenu", "In"));
		Do("click Help");
		Assert.True(Flag("HelpMenu", "In") && Flag("dimmer", "In") && Flag("Title", "Out"));
		Do("click HelpClose");
		Assert.True(Flag("HelpMenu", "Out") && Flag("dimmer", "Out") && Flag("Title", "In"));
	}

	[Fact]
	public void PhoneLinksReachTheBridge() {
		Start("Menu", ("highScore", 77));
		Do("click Rate", "click Share", "click GooglePlus", "click Twitter", "click Facebook", "click License");
		// Calls made straight on the bridge print in the same "phone:" form as calls made by the
		// buttons.
		OSHookBridge.ShowCamera(5);
		OSHookBridge.SendUnityMessage("Store", "Buy", "coins");
		// Share is passed the saved high score, here 77.
		foreach (string call in new[] { "RateApp()", "ShowShareMenu(77)", "OpenGooglePlus()", "OpenTwitter()", "OpenFacebook()", "ShowLicense()", "ShowCamera(5)" }) {
			Assert.Contains("phone: com.slingshot.bomber.Bridge." + call, Printed);
		}
		Assert.Contains("phone: com.jalritra.extension.Bridge.SendUnityMessage(Store, Buy, coins)", Printed);
	}

	[Fact]
	public void LeaderboardsAndAchievementsShowWhatWasReported() {
		Start("Menu", ("PowerupLevel", 1));
		Do("click Achievements", "click Leaderboards");
		// With PowerupLevel 1 the ten-percent achievement shows as fully reached.
		Assert.Contains("ACHIEVEMENT_ID_PERCENTAGE_10: 100%", Printed);
		Assert.Contains("Play Games: leaderboards", Printed);
	}

	[Fact]
	public void MuteLastsAcrossScenesAndSilencesClicks() {
		Start("Menu");
		Do("click MuteButton");
		Assert.True(Pauser.muted);
		Assert.Equal(1, PlayerPrefs.GetInt("isMuted"));
		Assert.Equal(0, AudioListener.volume);
		Do("click StatsButton");
		// While muted, the button's click sound does not start.
		Assert.False(Find("StatsButton").GetComponent<AudioSource>().isPlaying);
		// Changing scene keeps prefs and static state, so the Main scene's mute button comes up
		// already on.
		Player.Start("Main");
		Do("wait 0.02");
		Assert.Equal("MuteButton on", Sprite("MuteButton"));
		// The M key turns mute back off and sets the volume back to 1.
		Do("key M");
		Assert.False(Pauser.muted);
		Assert.Equal(1, AudioListener.volume);
		Do("click MuteButton");
		Assert.True(Pauser.muted);
	}

	[Fact]
	public void LogViewerPrintsTheLog() {
		Start("Menu");
		Assert.Contains("log: Update Percentage Value", Printed);
	}

	[Fact]
	public void LeftClickLogsWhatTheBridgeReturns() {
		Start("Splash");
		// Clicking the logo on the splash logs the click and calls the bridge for an int.
		Do("click Logo");
		Assert.Contains("log: Pressed left click.", Printed);
		Assert.Contains("phone: com.jalritra.catapult.Bridge.ReturnInstanceInt()", Printed);
	}
}
