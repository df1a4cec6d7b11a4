/*
 * Follows the game from the splash scene through the main menu: the loading bar, the fader between
 * scenes, the records created on first start, the stored sound and music switches, the statistics
 * panel and the Play button's route into the level. Example.Boot restarts the game on the records
 * already stored, so setting one before it shows whether a stored value is kept.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The records are listed in the order of the statistics texts and values checked below.
	/// </summary>
	static readonly string[] records = { "HighScore", "TotalGamesPlayed", "TotalTimePlayed", "TotalJumps", "LongestRunTime", "LongestRunJumps" };

	[Fact]
	public void SplashShowsTheLoadingBarThenLoadsTheMainMenu()
	{
		DontDestroyOnLoad loader = Get<DontDestroyOnLoad>("Loader");
		Assert.False(loader.loadingBar.activeSelf || loader.loadingPanel.activeSelf);
		// The bar and panel appear by 3 seconds and are partly filled by 3.5, still in the splash
		// scene. The MainMenu scene loads by 6 seconds.
		Play("wait 3");
		Assert.True(loader.loadingBar.activeSelf && loader.loadingPanel.activeSelf);
		Play("wait 0.5");
		Assert.InRange(loader.loadingBar.GetComponent<Image>().fillAmount, 0.1f, 1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("scene: MainMenu", Play("wait 2.5"));
	}

	[Fact]
	public void FaderClearsAtStartThenFadesOutToTheNextScene()
	{
		Play("wait 6");
		GUITexture fader = Get<GUITexture>("Fader");
		Assert.True(fader.enabled);
		Play("wait 3");
		Assert.False(fader.enabled);
		Assert.Equal(0, fader.color.a);
		// EndScene is sent again until the level changes, capped at 300 sends so that a fade which
		// never ends fails the assert instead of looping. The fader must be almost opaque when the
		// scene switches.
		for (int i = 0; i < 300 && Application.loadedLevel == 1; i++)
			Play("send Fader EndScene");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(fader.enabled && fader.color.a >= 0.95f);
		for (int i = 0; i < 300 && Application.loadedLevel == 2; i++)
			Play("send Fader EndToMainMenu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MissingRecordsStartAtZeroAndStoredOnesAreKept()
	{
		PlayerPrefs.SetInt("HighScore", 7);
		Example.Boot();
		// A missing key reads as -1 here, so the zeros show that Boot created the records, while
		// the stored 7 is kept.
		Assert.Equal(new[] { 7, 0, 0, 0, 0, 0 }, records.Select(r => PlayerPrefs.HasKey(r) ? PlayerPrefs.GetInt(r) : -1));
		GlobalVariables first = GlobalVariables.globalVariables;
		Play("wait 6", "click PlayButton");
		// The GlobalVariables object from the menu is still alive and the same one after the level
		// loads.
		Assert.True(first && first == GlobalVariables.globalVariables);
	}

	[Fact]
	public void SoundManagerFindsItsSoundsAndKeepsStoredSettings()
	{
		AudioSource[] sounds = { SoundManager.jump1, SoundManager.jump2, SoundManager.jump3, SoundManager.land, SoundManager.gameOver, SoundManager.newHighScore, SoundManager.popupSound, SoundManager.buttonSound, SoundManager.puffSound, SoundManager.themeMusic };
		Assert.Equal("JumpSound1 JumpSound2 JumpSound3 LandSound GameOverSound NewHighScoreSound PopupAppearSound ButtonSound PuffSound ThemeMusic", string.Join(" ", sounds.Select(s => s.name)));
		// Sound and Music start at 1, and a stored 0 for Music survives a reboot.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
		PlayerPrefs.SetInt("Music", 0);
		Example.Boot();
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		SoundManager first = SoundManager.soundManager;
		Play("wait 6");
		Assert.True(first && first == SoundManager.soundManager);
	}

	[Fact]
	public void SoundButtonSilencesEveryEffect()
	{
		Play("wait 6", "click SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal("SoundOff", Get<SpriteRenderer>("SoundButton").sprite.name);
		// With Sound at 0, a whole run from jumps and landing to pause prints no sound line.
		string printed = Play("click PlayButton", "tap", "tap", "tap", "collide Kitty StartPlatform", "enter Feet StartPlatform", "click PauseButton");
		Assert.True(GlobalVariables.gamePaused);
		Assert.DoesNotContain("sound: ", printed);
		Play("click HomeButton", "click SoundButton");
		Assert.Equal("SoundOn", Get<SpriteRenderer>("SoundButton").sprite.name);
		Assert.Contains("sound: ButtonSound", Play("click PlayButton"));
	}

	[Fact]
	public void MusicButtonStopsAndPlaysTheTheme()
	{
		Assert.Contains("sound: ThemeMusic", Play("wait 6"));
		Assert.Contains("sound stopped: ThemeMusic", Play("click MusicButton"));
		Assert.Equal("MusicOff", Get<SpriteRenderer>("MusicButton").sprite.name);
		// With music off, going into the level and back home does not start the theme again.
		Assert.DoesNotContain("sound: ThemeMusic", Play("click PlayButton", "tap", "click PauseButton", "click HomeButton"));
		Assert.Contains("sound: ThemeMusic", Play("click MusicButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal("MusicOn", Get<SpriteRenderer>("MusicButton").sprite.name);
	}

	[Fact]
	public void StatisticsPanelShowsTheRecordsAndLocksTheButtons()
	{
		int[] values = { 12, 3, 3725, 40, 65, 9 };
		for (int i = 0; i < records.Length; i++)
			PlayerPrefs.SetInt(records[i], values[i]);
		Play("wait 6");
		// 3725 seconds show as 01:02:05 (1 hour, 2 minutes, 5 seconds) and 65 as 00:01:05. The
		// other records show plainly.
		Assert.Equal("12 3 01:02:05 40 00:01:05 9", string.Join(" ", records.Select(r => Get<TextMesh>(r).text)));
		string printed = Play("click StatisticsButton");
		Assert.Contains("animation: StatsPanel StatsPopup", printed);
		Assert.Contains("sound: PopupAppearSound", printed);
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		Assert.All(buttons, b => Assert.False(b.GetComponent<CircleCollider2D>().enabled));
		// Sound is already 1 and stays 1, so this click closes the panel instead of switching
		// sound. The popup plays backwards at speed -1 and every Button-tagged collider comes back
		// on.
		printed = Play("click SoundButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Contains("sound: PopupAppearSound", printed);
		Assert.Equal(-1, Get<Animation>("StatsPanel")["StatsPopup"].speed);
		Assert.All(buttons, b => Assert.True(b.GetComponent<CircleCollider2D>().enabled));
	}

	[Fact]
	public void StatisticsShowAllTheHoursOfLongTimes()
	{
		PlayerPrefs.SetInt("TotalTimePlayed", 90000);
		PlayerPrefs.SetInt("LongestRunTime", 90061);
		Play("wait 6");
		// 90000 seconds show as 25:00:00, with hours past 24 kept rather than wrapped into days.
		// 90061 seconds show as 25:01:01.
		Assert.Equal("25:00:00", Get<TextMesh>("TotalTimePlayed").text);
		Assert.Equal("25:01:01", Get<TextMesh>("LongestRunTime").text);
	}

	[Fact]
	public void PlayLoadsTheLevelAndCountsTheMenuTime()
	{
		string printed = Play("wait 6");
		Assert.Contains("android: startAction(startInterstitial)", printed);
		Assert.Contains("android: showBanner(banner)", printed);
		// A press that leaves the button before release does not load the level.
		Play("wait 4", "send PlayButton OnMouseDown", "send PlayButton OnMouseExit", "send PlayButton OnMouseUp");
		Assert.Equal(1, Application.loadedLevel);
		Play("click PlayButton");
		Assert.Equal(2, Application.loadedLevel);
		// The 4 seconds waited in the menu are added to TotalTimePlayed when Play loads the level.
		Assert.Equal(4, PlayerPrefs.GetInt("TotalTimePlayed"));
		printed = Play("tap", "click PauseButton", "click HomeButton");
		// Back in the menu, the banner shows again but the start interstitial does not.
		Assert.Contains("android: showBanner(banner)", printed);
		Assert.DoesNotContain("startInterstitial", printed);
		Assert.False(Host.quit);
		// Escape in the main menu quits the game.
		Play("key Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void AnalyticsStartWithTheProjectId()
	{
		Assert.Contains("analytics: started YOUR_UNITY_ANALYTICS_PROJECT_ID", Play());
	}
}
