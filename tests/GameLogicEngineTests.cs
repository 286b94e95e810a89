// The first scene's jobs (privacy gate, host start-up, interstitials, exit screen) on the example's scenes.
using System.Linq;
using UnityEngine;
using Xunit;
using com.games.apps.main;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute makes the tests run one at a time, because every test shares Engine's
/// objects, PlayerPrefs and the activity.
/// </summary>
public class GameLogicEngineTests
{
	gamelogic_engine engine;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from a first launch with an
	/// empty call list.
	/// </summary>
	public GameLogicEngineTests()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Launch();
		engine = Scenes.First();
	}

	/// <summary>
	/// Each frame is 0.5 s, so Run(2) is one second of game time.
	/// </summary>
	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(0.5f);
	}

	/// <summary>
	/// The tap is taken by the OnGUI of the frame that runs right after it.
	/// </summary>
	static void Click(float x, float y)
	{
		Engine.Click(x, y);
		Run(1);
	}

	static string[] Calls(string method)
	{
		return MainPanelActivity.ctx.calls.Where(c => c.StartsWith(method)).ToArray();
	}

	[Fact]
	public void FirstLaunchShowsPrivacyPromptUntilAccepted()
	{
		Run(1);
		Assert.True(engine.PrivacyPolicy_Prompt.activeSelf);
		// After one frame the key exists even before acceptance, and no level has been loaded yet.
		Assert.True(PlayerPrefs.HasKey("PolicyAccepted"));
		Assert.Null(Application.loadedLevelName);
		engine.gameObject.SendMessage("Privacy_Accept_Btn");
		Assert.Equal(1, PlayerPrefs.GetInt("PolicyAccepted"));
		Assert.False(engine.PrivacyPolicy_Prompt.activeSelf);
		Assert.Equal("Scene_Splash", Application.loadedLevelName);
	}

	[Fact]
	public void AcceptedPolicyLoadsSplashAtOnceOnTheNextLaunch()
	{
		Run(1);
		engine.gameObject.SendMessage("Privacy_Accept_Btn");
		Scenes.Launch();
		engine = Scenes.First();
		Run(1);
		Assert.False(engine.PrivacyPolicy_Prompt.activeSelf);
		Assert.Equal("Scene_Splash", Application.loadedLevelName);
	}

	[Fact]
	public void StartUpCallsTheActivityInOrderAndHidesSplashAfterOneSecond()
	{
		// Two frames reach 1.0 s without hideSplashView; the third reaches 1.5 s, when a
		// one-second wait begun in the first frame (now 0.5) falls due under Engine's resumeAt <=
		// now check.
		Run(2);
		Assert.Equal(new[] { "hideAds(False)", "IntializeIntertital()", "setBuildForGplay(1)", "intailizeGPlusText(#00a8e6,Recommend Us,9)",
			"intailizeGPlusButton(1,10,0)", "hideplusOneButton(True)", "isLogin()", "onSignInButtonClicked()", "set_AppId(YOUR_APP_ID)" }, MainPanelActivity.ctx.calls);
		Run(1);
		Assert.Single(Calls("hideSplashView"));
	}

	[Fact]
	public void NoSignInWhenAlreadyLoggedIn()
	{
		MainPanelActivity.ctx.loggedIn = true;
		Run(1);
		Assert.Single(Calls("isLogin"));
		Assert.Empty(Calls("onSignInButtonClicked"));
	}

	[Fact]
	public void InterstitialShowsWhenCounterReachesIntervalAfterSplash()
	{
		MainPanelActivity.ctx.interval = 2;
		Run(1);
		engine.gameObject.SendMessage("Privacy_Accept_Btn");
		Run(2);
		gamelogic_engine.show_fulladscounter = 2;
		Run(1);
		Assert.Equal(new[] { "loadInterstital(False)" }, Calls("loadInterstital"));
		Assert.Equal(0, gamelogic_engine.show_fulladscounter);
	}

	[Fact]
	public void NoInterstitialForIntervalZeroOrCounterPastItAndAdsAlternate()
	{
		// With interval 0, five frames give two getInterval calls and no ad; once the interval is
		// 2, a counter of 3 is past it and shows nothing, and two counters of 2 give ads with
		// False and then True.
		Run(5);
		Assert.Equal(2, Calls("getInterval").Length);
		MainPanelActivity.ctx.interval = 2;
		Run(2);
		Assert.Equal(3, Calls("getInterval").Length);
		gamelogic_engine.show_fulladscounter = 3;
		Run(1);
		Assert.Empty(Calls("loadInterstital"));
		gamelogic_engine.show_fulladscounter = 2;
		Run(1);
		gamelogic_engine.show_fulladscounter = 2;
		Run(1);
		Assert.Equal(new[] { "loadInterstital(False)", "loadInterstital(True)" }, Calls("loadInterstital"));
	}

	[Fact]
	public void ExitScreenButtonsScaledToScreen()
	{
		Screen.width = 1600;
		Screen.height = 960;
		Run(1);
		gamelogic_engine.is_show_prompt = true;
		// At 1600 by 960 the taps are twice the example's 800 by 480 taps, so the button
		// rectangles follow the screen size.
		Click(700, 560);
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.sampleapp", Application.openedURL);
		Click(600, 760);
		Assert.Equal("https://play.google.com/store/apps/developer?id=Sample%20Studio", Application.openedURL);
		Click(1400, 560);
		Assert.False(gamelogic_engine.is_show_prompt);
		Assert.True(gamelogic_engine.is_active_menu);
		Assert.Empty(Calls("exit_Activity"));
		gamelogic_engine.is_show_prompt = true;
		gamelogic_engine.is_active_menu = false;
		// The left tap closes the screen like the right one, but it also calls exit_Activity once.
		Click(100, 560);
		Assert.False(gamelogic_engine.is_show_prompt);
		Assert.True(gamelogic_engine.is_active_menu);
		Assert.Single(Calls("exit_Activity"));
	}

	[Fact]
	public void ExitScreenIgnoresMissedClickAndCyclesMoreGamesTexture()
	{
		Run(1);
		gamelogic_engine.is_show_prompt = true;
		Click(200, 100);
		Assert.True(gamelogic_engine.is_show_prompt);
		Assert.Null(Application.openedURL);
		Assert.Empty(Calls("exit_Activity"));
		// So far there has been one frame, then the click's frame, then 29 more, so games is still
		// download_games after 31 frames; it is more_games from frame 32 through 53 and
		// download_games again from frame 54.
		Run(29);
		Assert.Same(engine.download_games, engine.games);
		Run(1);
		Assert.Same(engine.more_games, engine.games);
		Run(21);
		Assert.Same(engine.more_games, engine.games);
		Run(1);
		Assert.Same(engine.download_games, engine.games);
		Run(29);
		Assert.Same(engine.download_games, engine.games);
	}
}
