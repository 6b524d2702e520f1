using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndPointTests : SceneTest
{
	EndPoint Race(Transform hero, params Transform[] targets)
	{
		foreach (string name in new[] { "three", "two", "one", "go" })
		{
			// Countdown textures start at x -1; the test treats x 0.4 as shown and expects each to
			// end at x 3.
			Texture(name, null, -1);
		}
		EndPoint race = Make("EndPoint", null, 0, 0, 100).AddComponent<EndPoint>();
		race.rankTxt = Make("RankText").AddComponent<GUIText>();
		race.Hero = hero;
		race.targets.AddRange(targets);
		return race;
	}

	[Fact]
	public void CountdownShowsThreeTwoOneGoThenStartsTheRace()
	{
		AeroplaneUserControl.startGameNow = false;
		Race(Make("Hero").transform);
		Dictionary<string, float> shown = new Dictionary<string, float>();
		float started = 0;
		// Samples every 0.05 seconds for 8 seconds, keeping the first time each texture reaches x
		// 0.4 and the first time the race flag turns on.
		for (float time = 0.05f; time < 8; time += 0.05f)
		{
			Host.Frame(0.05f);
			foreach (string name in new[] { "three", "two", "one", "go" })
			{
				if (!shown.ContainsKey(name) && GameObject.Find(name).transform.position.x == 0.4f)
				{
					shown[name] = time;
				}
			}
			if (started == 0 && AeroplaneUserControl.startGameNow)
			{
				started = time;
			}
		}
		// So the textures show one second apart from the first frames on, and the race starts
		// about a second after go.
		Assert.InRange(shown["three"], 0.05f, 0.25f);
		Assert.InRange(shown["two"], 1.05f, 1.25f);
		Assert.InRange(shown["one"], 2.05f, 2.25f);
		Assert.InRange(shown["go"], 3.05f, 3.25f);
		Assert.InRange(started - shown["go"], 0.95f, 1.15f);
		Assert.All(new[] { "three", "two", "one", "go" }, name => Assert.Equal(3, GameObject.Find(name).transform.position.x));
	}

	[Fact]
	public void RankIsTheHerosPlaceByDistanceWhateverTheOrderOfTargets()
	{
		// The finish is at z 100, so near at z 90 is closest, then middle and far; the hero is
		// near, listed last, and is still expected to rank 1, while a hero missing from targets
		// gets 0.
		Transform far = Make("far", null, 0, 0, 10).transform, middle = Make("middle", null, 0, 0, 50).transform, near = Make("near", null, 0, 0, 90).transform;
		EndPoint race = Race(near, far, middle, near);
		Host.Frame(0.1f);
		Assert.Equal("1", race.rankTxt.text);
		Assert.Equal(1, EndPoint.heroRank);
		race.Hero = Make("spectator").transform;
		Host.Frame(0.1f);
		Assert.Equal("0", race.rankTxt.text);
	}
}

public class CrashPageTests : SceneTest
{
	GameObject up, down;
	GUITexture retry, home, background;

	/// <summary>
	/// pageupmainposs and pagedownmainposs mark the slide targets y 0.7 and 0.3, and the page
	/// halves start off-screen at 1.5 and -1; the closing frame lets Start run before each test.
	/// </summary>
	public CrashPageTests()
	{
		Screen.width = 1000;
		Screen.height = 500;
		Make("gameConfigs").AddComponent<gameConfigs>();
		Make("pageupmainposs", null, 0, 0.7f);
		Make("pagedownmainposs", null, 0, 0.3f);
		Make("Mobile Controls");
		Make("Main Camera").AddComponent<steerworking>().gameObject.tag = "MainCamera";
		GameObject page = Make("CrashPage");
		up = Make("CrashUp", page, 0, 1.5f);
		down = Make("CrashDown", page, 0, -1);
		retry = Texture("CRetryBtn", up, 0.3f, 1.5f);
		home = Texture("CHomeBtn", down, 0.7f, -1);
		background = Texture("MainBg", page);
		background.gameObject.tag = "bg";
		Texture("BackGround", page);
		CrashPage crash = page.AddComponent<CrashPage>();
		crash.crashUp = up;
		crash.crashDown = down;
		LevelFail.forcrashadd = false;
		LevelFail.levelFailBool = false;
		AdNetwork.shownPages.Clear();
		Host.Frame(0.1f);
	}

	/// <summary>
	/// Matches mute.mute1 and the listener volume to soundOn, raises both fail flags and runs 4
	/// seconds so the page has finished sliding in.
	/// </summary>
	void Fail(bool soundOn)
	{
		mute.mute1 = !soundOn;
		AudioListener.volume = soundOn ? 1 : 0;
		LevelFail.forcrashadd = true;
		LevelFail.levelFailBool = true;
		Run(4);
	}

	[Fact]
	public void StartSizesTexturesToTheScreen()
	{
		Rect button = retry.pixelInset, full = background.pixelInset;
		// A fifth of the 1000 by 500 screen is 200 by 100, with the inset starting at minus half
		// so it stays centred; the background takes the whole screen the same way.
		Assert.Equal(new[] { -100f, -50, 200, 100 }, new[] { button.x, button.y, button.width, button.height });
		Assert.Equal(new[] { -500f, -250, 1000, 500 }, new[] { full.x, full.y, full.width, full.height });
	}

	[Fact]
	public void LevelFailMutesStopsControlsRunsTheAdOnceAndSlidesThePageIn()
	{
		LevelFail.forcrashadd = true;
		LevelFail.levelFailBool = true;
		// Timeline after the fail: by 1.1 seconds the controls are gone and steering is off but
		// sound is on; by 1.3 sound is muted; by 2.2 levelFailBool is cleared; by 4.2 the ad has
		// run once and the halves are in place.
		Run(1.1f);
		Assert.Equal(1, AudioListener.volume);
		Assert.Null(GameObject.Find("Mobile Controls"));
		Assert.False(GameObject.FindWithTag("MainCamera").GetComponent<steerworking>().enabled);
		Run(0.2f);
		Assert.True(mute.mute1);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(LevelFail.levelFailBool);
		Run(0.9f);
		Assert.False(LevelFail.levelFailBool);
		Run(2);
		Assert.Equal(new[] { "LevelFail" }, AdNetwork.shownPages);
		Assert.Equal(0.7f, up.transform.position.y, 3);
		Assert.Equal(0.3f, down.transform.position.y, 3);
		// retry is a child of up placed at the same y 1.5, so it ends at up's 0.7.
		Assert.Equal(0.7f, retry.transform.position.y, 3);
	}

	[Fact]
	public void RetryReloadsTheLevelAndUnmutesOnlyWhatThisPageMuted()
	{
		MenuPage.currentLevel = 3;
		MenuPage.lvlcoins = 40;
		// Failing with sound already off leaves mute1 set after retry, since this page did not
		// mute it; failing with sound on and retrying restores sound.
		Fail(false);
		Time.timeScale = 0.5f;
		Press(retry);
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.Equal(0, MenuPage.lvlcoins);
		Assert.Equal(1, Time.timeScale);
		Assert.True(mute.mute1);
		Fail(true);
		Press(retry);
		Assert.False(mute.mute1);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void HomeGoesToTheMenuThroughLoadingAndOtherPressesDoNothing()
	{
		Fail(true);
		// (1,1) is the screen's lower-left corner, on no button, so no level loads.
		Press(1, 1);
		Assert.Equal("", Application.loadedLevelName);
		Press(home);
		Assert.Equal("MenuPage", Loading.levelName);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.False(mute.mute1);
	}
}

public class GameWinPageTests : SceneTest
{
	/// <summary>
	/// Starts from a saved total of 100, a level score of 50 and level 3, with the unlocked count
	/// and hero rank given.
	/// </summary>
	GameWinPage Win(int heroRank, int unlocked)
	{
		Make("gameConfigs").AddComponent<gameConfigs>();
		gameConfigs.ForMobile = true;
		PlayGameServices.unlockedAchievements.Clear();
		AdNetwork.shownPages.Clear();
		PlayerPrefs.SetInt(GameEnums.Totalscore, 100);
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, unlocked);
		MenuPage.lvlscore = 50;
		MenuPage.currentLevel = 3;
		EndPoint.heroRank = heroRank;
		GameObject page = Make("WinPage");
		foreach (string name in new[] { "LCPageBg", "LCPageFrame", "HomeBtn", "LCStars1", "LCStars2", "LCStars3", "UpObjects", "DownObjects", "Rank1", "Rank2" })
		{
			Texture(name, page);
		}
		GameWinPage win = page.AddComponent<GameWinPage>();
		win.LCPage = GameObject.Find("UpObjects");
		win.cam = Make("Camera").AddComponent<Camera>();
		win.tScoretext = Make("Score").AddComponent<GUIText>();
		return win;
	}

	[Fact]
	public void WinSavesTheScoreUnlocksTheNextLevelAndReportsIt()
	{
		// 100 + 50 = 150 is saved, copied to MenuPage and submitted; finishing level 3 with 3
		// unlocked moves on to 4 and unlocks it.
		GameWinPage win = Win(1, 3);
		Host.Frame(0.1f);
		Assert.Equal(150, PlayerPrefs.GetInt(GameEnums.Totalscore));
		Assert.Equal(150, MenuPage.totalscore);
		Assert.Equal(4, MenuPage.currentLevel);
		Assert.Equal(4, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.False(win.tScoretext.gameObject.activeSelf);
		Assert.Equal(150, PlayGameServices.submittedScores[GSConfig.LB_1]);
		// The score text appears only after 1.5 seconds; a second later the ad, the achievements
		// for level 4 and the two Android calls have all happened.
		Run(1.5f);
		Assert.True(win.tScoretext.gameObject.activeSelf);
		Assert.Equal("150", win.tScoretext.text);
		Run(1);
		Assert.Equal(new[] { "LevelComplete" }, AdNetwork.shownPages);
		Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2 }, PlayGameServices.unlockedAchievements);
		Assert.Equal(new[] { "com.example.passmsg.MainActivity.HIDEGPLUSBAR", "com.example.passmsg.MainActivity.SHOWRATING" }, AndroidJavaClass.calls);
		Press(GameObject.Find("HomeBtn").guiTexture);
		Assert.Equal("MenuPage", Loading.levelName);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, true, false)]
	[InlineData(2, false, true)]
	[InlineData(3, false, false)]
	public void OnlyRanksOneAndTwoShowAnImage(int rank, bool first, bool second)
	{
		// With 9 levels unlocked, winning level 3 leaves the count at 9; after 1.7 seconds only
		// the image for the hero's rank, if 1 or 2, can still be found.
		Win(rank, 9);
		Run(1.7f);
		Assert.Equal(9, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
		Assert.Equal(first, GameObject.Find("Rank1") != null);
		Assert.Equal(second, GameObject.Find("Rank2") != null);
	}
}

public class SplashAndMoreGamesTests : SceneTest
{
	[Fact]
	public void SplashFillsTheScreenAndGoesOnceMenuIsLoaded()
	{
		// The splash inset covers the whole 800 by 600 screen from (0,0), and the splash object
		// stays until a level named Menu is loaded.
		Screen.width = 800;
		Screen.height = 600;
		SplasLoading splash = Make("Splash").AddComponent<SplasLoading>();
		splash.SplasScreen = Texture("SplashTexture");
		Run(0.5f);
		Assert.Equal(new Rect(0, 0, 800, 600), splash.SplasScreen.pixelInset);
		Assert.NotNull(GameObject.Find("Splash"));
		Application.LoadLevel("Menu");
		Host.Frame(0.1f);
		Assert.Null(GameObject.Find("Splash"));
	}

	[Fact]
	public void PressOnTheTextureOpensTheStoreSearch()
	{
		GUITexture more = Texture("MoreGames");
		more.gameObject.AddComponent<JMoreGame>();
		// A frame with the pointer over the texture and a press at (5,5), off it, open nothing;
		// only the press on it opens the store search.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Host.Frame(0.1f);
		Press(5, 5);
		Assert.Null(Application.openedURL);
		Press(more);
		Assert.Equal("market://search?q=JaltaTro", Application.openedURL);
	}
}
