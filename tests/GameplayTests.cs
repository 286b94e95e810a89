// The gameplay scene's jobs (crash bonus, HUD start, pop-ups, waves, fare timer, readouts) on the example's scene.
using UnityEngine;
using Xunit;
using com.games.apps.main;

/// <summary>
/// Each test gets a fresh launch, the HUD scene and one frame, so every Start has run before the
/// test body.
/// </summary>
public class GameplayTests
{
	public GameplayTests()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Launch();
		Scenes.Gameplay();
		Engine.Frame(0.5f);
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame(0.5f);
	}

	/// <summary>
	/// Sets state 1 with a customer count, then runs one frame for the HUD to react.
	/// </summary>
	static void Play(int customers)
	{
		Controller_StaticValues.currentGameState = 1;
		Controller_StaticValues.currentCustomerCount = customers;
		Run(1);
	}

	static bool Active(string path)
	{
		return GameObject.Find(path) != null;
	}

	[Fact]
	public void CarCrashScoresByObstacleName()
	{
		// Bonuses go by name: hydrant 20, PB_upper 30, Barrel 10, so the score goes 20, 50, 60
		// while the pop-up value is always the latest bonus.
		Scenes.Hit("hydrant", "Car");
		Assert.Equal(20, Controller_StaticValues.currentScore);
		Assert.Equal(20, Controller_StaticValues.scorePromptValue);
		Assert.True(Controller_StaticValues.showScorePrompt);
		Run(1);
		Scenes.Hit("PB_upper", "Car");
		Assert.Equal(50, Controller_StaticValues.currentScore);
		Assert.Equal(30, Controller_StaticValues.scorePromptValue);
		Assert.True(Controller_StaticValues.showScorePrompt);
		Run(1);
		Scenes.Hit("Barrel", "Car");
		Assert.Equal(60, Controller_StaticValues.currentScore);
		Assert.Equal(10, Controller_StaticValues.scorePromptValue);
		Assert.True(Controller_StaticValues.showScorePrompt);
	}

	[Fact]
	public void EachObstacleScoresOnceOnlyForTheCarAndWaitingPopUpKeepsItsValue()
	{
		// A hit by anything not named Car scores nothing.
		Scenes.Hit("hydrant", "PB_upper");
		Assert.Equal(0, Controller_StaticValues.currentScore);
		Assert.False(Controller_StaticValues.showScorePrompt);
		// With no frame between the hits, each obstacle scores only once (20 + 30 + 10 = 60), and
		// the pop-up value stays at the first bonus, 20, while that pop-up has not yet been shown.
		foreach (string obstacle in new[] { "hydrant", "PB_upper", "Barrel", "hydrant", "PB_upper", "Barrel" })
			Scenes.Hit(obstacle, "Car");
		Assert.Equal(60, Controller_StaticValues.currentScore);
		Assert.Equal(20, Controller_StaticValues.scorePromptValue);
	}

	[Fact]
	public void HudStartHidesAdsAndWaitsForState1()
	{
		// Start makes a single activity call and records scene 3, and the gameplay audio is set to
		// 0.05.
		Assert.Equal(new[] { "hideAds(True)" }, MainPanelActivity.ctx.calls);
		Assert.Equal(3, Controller_StaticValues.currentLoadedScene);
		Assert.Equal(0.05f, GameObject.Find("Controller_StaticValues").audio.volume);
		// Without state 1, the frame sets state 99 and leaves the score label unset, even with a
		// score of 5.
		Controller_StaticValues.currentScore = 5;
		Run(1);
		Assert.Equal(99, Controller_StaticValues.currentGameState);
		Assert.Null(Scenes.Text("Score/Label"));
	}

	[Fact]
	public void PopUpsShowTheirValueOnceInAnyState()
	{
		// Pop-ups show in state 99 too; after one frame each label reads "GOT n" plus its own
		// unit, its lower-case animation plays, and the flags and values are back to false and 0.
		Controller_StaticValues.showScorePrompt = Controller_StaticValues.showTimerPrompt = Controller_StaticValues.showMoneyPrompt = true;
		Controller_StaticValues.scorePromptValue = 5;
		Controller_StaticValues.timerPromptValue = 10;
		Controller_StaticValues.moneyPromptValue = 100;
		Run(1);
		string[] texts = { "GOT 5 BONUS", "GOT 10 SECONDS", "GOT 100 $" };
		string[] prompts = { "Score", "Timer", "Money" };
		for (int i = 0; i < 3; i++) {
			GameObject prompt = GameObject.Find("UI Root/" + prompts[i] + "Prompt");
			Assert.Equal(texts[i], prompt.transform.FindChild("Label").GetComponent<UILabel>().text);
			Assert.True(prompt.animation.IsPlaying(prompts[i].ToLower() + "PromptAnim"));
		}
		Assert.False(Controller_StaticValues.showScorePrompt || Controller_StaticValues.showTimerPrompt || Controller_StaticValues.showMoneyPrompt);
		Assert.Equal(0, Controller_StaticValues.scorePromptValue + Controller_StaticValues.timerPromptValue + Controller_StaticValues.moneyPromptValue);
	}

	[Fact]
	public void WavesAndCustomersSwitchMeterAndTimerUi()
	{
		Play(0);
		// The wave only becomes 1 on the frame after the one in which state 1 is first seen.
		Run(1);
		Assert.Equal(1, Controller_StaticValues.currentWave);
		Assert.True(Active("PickUp1"));
		Assert.Equal(1, Controller_StaticValues.totalPickAvailable);
		Assert.Equal("for_hire", GameObject.Find("UI Root/GamePlay/SpeedoMeter/meter/text").GetComponent<UISprite>().spriteName);
		Assert.False(Active("UI Root/GamePlay/TimeLeft"));
		Controller_StaticValues.currentRound_TimeLimit = 10;
		// Booking reads as resetting the limit from 10 to 60 and then taking off this frame's 0.5
		// s, which gives 59.5.
		Play(1);
		Assert.Equal("booked", GameObject.Find("UI Root/GamePlay/SpeedoMeter/meter/text").GetComponent<UISprite>().spriteName);
		Assert.True(Active("UI Root/GamePlay/TimeLeft") && Active("UI Root/GamePlay/TimerBar"));
		Assert.Equal(59.5f, Controller_StaticValues.currentRound_TimeLimit);
		Controller_StaticValues.totalPickAvailable = 0;
		// With no customer and no pick-up left, the limit goes back to 60, the timer UI hides, and
		// the next frame moves to wave 2.
		Play(0);
		Assert.Equal(60f, Controller_StaticValues.currentRound_TimeLimit);
		Assert.False(Active("UI Root/GamePlay/TimeLeft") || Active("UI Root/GamePlay/TimerBar"));
		Run(1);
		Assert.Equal(2, Controller_StaticValues.currentWave);
		Assert.True(Active("PickUp2"));
	}

	[Fact]
	public void Wave32WrapsTo1()
	{
		Controller_StaticValues.currentWave = Controller_StaticValues.switchToWave = 32;
		Play(0);
		Run(1);
		Assert.Equal(1, Controller_StaticValues.currentWave);
		Assert.True(Active("PickUp1"));
	}

	[Fact]
	public void FareTimerBlinksAndEndsTheRound()
	{
		Controller_StaticValues.currentTime = 20;
		Play(1);
		// At currentTime 20 the label reads 59, 59 and then empty over three frames, so the timer
		// blinks.
		Assert.Equal("59", Scenes.Text("Timer/Label"));
		Run(1);
		Assert.Equal("59", Scenes.Text("Timer/Label"));
		Run(1);
		Assert.Equal("", Scenes.Text("Timer/Label"));
		// A limit of 0.4 runs out within one 0.5 s frame, which gives state 4 and shows the
		// game-over panel.
		Controller_StaticValues.currentRound_TimeLimit = 0.4f;
		Run(1);
		Assert.Equal(4, Controller_StaticValues.currentGameState);
		Assert.True(Active("UI Root/GameOver"));
	}

	[Fact]
	public void FareTimerStandsWithoutCustomerAndNoGameOverWhileCurrentTimeIs10()
	{
		Controller_StaticValues.currentRound_TimeLimit = 30;
		Play(0);
		Assert.Equal(30f, Controller_StaticValues.currentRound_TimeLimit);
		Assert.Null(Scenes.Text("Timer/Label"));
		// With currentTime 10, an expired limit still leaves state 1 and shows no game-over panel.
		Controller_StaticValues.currentTime = 10;
		Play(1);
		Controller_StaticValues.currentRound_TimeLimit = 0.4f;
		Run(1);
		Assert.Equal(1, Controller_StaticValues.currentGameState);
		Assert.False(Active("UI Root/GameOver"));
	}

	[Fact]
	public void ReadoutsShowScoreHighScoreMoneySpeedAndGear()
	{
		// Score 40 beats high score 30; speed 42.7 shows as 42 mph, cut rather than rounded; gear
		// -1 reads R Gear.
		Controller_StaticValues.currentScore = 40;
		Controller_StaticValues.highScore = 30;
		Controller_StaticValues.currentMoney = 150;
		Controller_StaticValues.carSpeed = 42.7f;
		Controller_StaticValues.carGear = -1;
		Play(0);
		Assert.Equal("40", Scenes.Text("Score/Label"));
		Assert.Equal(40, Controller_StaticValues.highScore);
		Assert.Equal("You Made New High Score.", Scenes.Text("LowerMessage"));
		Assert.Equal("150", Scenes.Text("Money/Label"));
		Assert.Equal("42 mph", Scenes.Text("SpeedoMeter/meter_2/text"));
		Assert.Equal("R Gear", Scenes.Text("SpeedoMeter/meter_3/text"));
		// After the label is cleared, a higher score of 50 still raises the high score, but the
		// message is not written again.
		GameObject.Find("UI Root/GamePlay/LowerMessage").GetComponent<UILabel>().text = null;
		Controller_StaticValues.currentScore = 50;
		Run(1);
		Assert.Equal(50, Controller_StaticValues.highScore);
		Assert.Null(Scenes.Text("LowerMessage"));
	}

	[Fact]
	public void GearsOutsideMinus1To5ReadZero()
	{
		// The table is indexed by gear + 2: gears -2 and 6 read "0", while gear 0 reads "0 Gear".
		string[] gears = { "0", "R Gear", "0 Gear", "1st Gear", "2nd Gear", "3rd Gear", "4th Gear", "5th Gear", "0" };
		for (int gear = -2; gear <= 6; gear++) {
			Controller_StaticValues.carGear = gear;
			Play(0);
			Assert.Equal(gears[gear + 2], Scenes.Text("SpeedoMeter/meter_3/text"));
		}
	}

	[Fact]
	public void ScoreOfZeroIsNoHighScore()
	{
		// A score of 0 does not beat a high score of 0, so no message is written.
		Play(0);
		Assert.Equal("0", Scenes.Text("Score/Label"));
		Assert.Null(Scenes.Text("LowerMessage"));
	}
}
