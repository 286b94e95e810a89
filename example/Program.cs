// The start: runs the game's scripts on the stand-in engine, with the player's input and the values
// of the game's absent scripts given as plain statements, and prints what the scripts did.
using System;
using UnityEngine;
using com.games.apps.main;

// PlayerPrefs live in memory for the whole process and Launch keeps them, so clearing them here
// lets this launch find no accepted policy.
PlayerPrefs.DeleteAll();
Scenes.Launch();
gamelogic_engine engine = Scenes.First();
// One 0.5 s frame runs Awake, Start, Update, any due coroutines and OnGUI on each active
// behaviour.
Engine.Frame(0.5f);
// Reset nulls loadedLevelName and only LoadLevel sets it, so "none" means no level has been loaded
// yet.
Console.WriteLine("First launch: privacy prompt shown " + engine.PrivacyPolicy_Prompt.activeSelf + ", level " + (Application.loadedLevelName ?? "none"));
engine.gameObject.SendMessage("Privacy_Accept_Btn");
Console.WriteLine("Privacy accepted: level " + Application.loadedLevelName);

Scenes.Launch();
engine = Scenes.First();
// Launch has just replaced the activity, so the value that getInterval returns has to be set on
// this new one.
MainPanelActivity.ctx.interval = 3;
Engine.Frame(0.5f);
Console.WriteLine("Second launch: privacy prompt shown " + engine.PrivacyPolicy_Prompt.activeSelf + ", level " + (Application.loadedLevelName ?? "none"));
for (int i = 0; i < 3; i++)
	Engine.Frame(0.5f);
// Three matches the interval; the tests expect a counter that reaches the interval after the
// splash to request one interstitial and go back to 0.
gamelogic_engine.show_fulladscounter = 3;
Engine.Frame(0.5f);

gamelogic_engine.is_show_prompt = true;
Engine.Frame(0.5f);
// These taps are half the tests' taps on a 1600 by 960 screen, where (700, 560) opens the first
// store link.
Engine.Click(350, 280);
Engine.Frame(0.5f);
Console.WriteLine("Rate Us opened " + Application.openedURL);
Engine.Click(60, 280);
Engine.Frame(0.5f);
Console.WriteLine("Exit: screen shown " + gamelogic_engine.is_show_prompt + ", menu active " + gamelogic_engine.is_active_menu);
Console.WriteLine("Activity calls: " + string.Join(" ", MainPanelActivity.ctx.calls));

Scenes.Gameplay();
Engine.Frame(0.5f);
Controller_StaticValues.currentGameState = 1;
Controller_StaticValues.currentCustomerCount = 1;
Controller_StaticValues.currentScore = 40;
Controller_StaticValues.currentMoney = 150;
Controller_StaticValues.carSpeed = 42.7f;
Controller_StaticValues.carGear = 3;
// The tests expect a hydrant hit by "Car" to add 20, which takes the score from 40 to 60 and sets
// a pop-up value of 20.
Scenes.Hit("hydrant", "Car");
Engine.Frame(0.5f);
Engine.Frame(0.5f);
Console.WriteLine("HUD: score " + Scenes.Text("Score/Label") + ", money " + Scenes.Text("Money/Label") + ", timer " + Scenes.Text("Timer/Label")
	+ ", speed " + Scenes.Text("SpeedoMeter/meter_2/text") + ", gear " + Scenes.Text("SpeedoMeter/meter_3/text")
	+ ", meter " + GameObject.Find("UI Root/GamePlay/SpeedoMeter/meter/text").GetComponent<UISprite>().spriteName);
Console.WriteLine("Pop-up: " + GameObject.Find("UI Root/ScorePrompt/Label").GetComponent<UILabel>().text + "; message: " + Scenes.Text("LowerMessage") + "; wave " + Controller_StaticValues.currentWave);
