// The engine's part: the two scenes the scripts look up, laid out as the editor would, with blank
// placeholder art, and the launches, collisions and labels around them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using com.games.apps.main;

/// <summary>
/// Builds scene objects from slash-separated paths; made caches each path, so a path names one
/// object per scene and its parents are made first.
/// </summary>
public static class Scenes
{
	static Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	// A new launch is a new process: the scripts' statics and the activity start over; PlayerPrefs stay.
	public static void Launch()
	{
		Engine.Reset();
		MainPanelActivity.ctx = new MainPanelActivity();
		// Every static field, public or not, of every type in gamelogic_engine's assembly goes
		// back to its default (0, false or null), not to its initializer; constants and readonly
		// fields are left alone.
		foreach (FieldInfo f in typeof(gamelogic_engine).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly)
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
	}

	public static gamelogic_engine First()
	{
		made.Clear();
		gamelogic_engine engine = Add<gamelogic_engine>("gamelogic_engine");
		engine.PrivacyPolicy_Prompt = Make("UI Root/PrivacyPolicy_Prompt");
		// Each public Texture field gets its own 100 by 50 texture named after the field, so the
		// tests can tell them apart by reference.
		foreach (FieldInfo f in typeof(gamelogic_engine).GetFields().Where(f => f.FieldType == typeof(Texture)))
			f.SetValue(engine, new Texture { name = f.Name, width = 100, height = 50 });
		return engine;
	}

	public static void Gameplay()
	{
		made.Clear();
		Add<Controller_GUIController>("UI Root").gameOverPanel = Make("UI Root/GameOver");
		// Make returns the cached panel just given to the controller, so this hides that same
		// object.
		Make("UI Root/GameOver").SetActive(false);
		foreach (string label in new[] { "Timer/Label", "Money/Label", "Score/Label", "SpeedoMeter/meter_2/text", "SpeedoMeter/meter_3/text" })
			Add<UILabel>("UI Root/GamePlay/" + label);
		Add<UISprite>("UI Root/GamePlay/SpeedoMeter/meter/text");
		Add<Controller_Message>("Controller_Message").lowerMessage = Add<UILabel>("UI Root/GamePlay/LowerMessage");
		Add<Controller_StaticValues>("Controller_StaticValues");
		// This adds a second component to the same cached object; the tests read its volume
		// through Find("Controller_StaticValues").
		Add<AudioSource>("Controller_StaticValues");
		Controller_PickDrop pickDrop = Add<Controller_PickDrop>("Controller_PickDrop");
		// Points PickUp1 to PickUp32 give indexes 0 to 31 for waves 1 to 32; they start hidden, so
		// Find sees only the points that are switched on.
		pickDrop.pickUpPoints = Enumerable.Range(1, 32).Select(i => Make("PickUp" + i)).ToArray();
		foreach (GameObject point in pickDrop.pickUpPoints)
			point.SetActive(false);
		Controller_Main main = Add<Controller_Main>("Controller_Main");
		main.scorePrompt = Prompt("ScorePrompt");
		main.timerPrompt = Prompt("TimerPrompt");
		main.moneyPrompt = Prompt("MoneyPrompt");
		main.timeleft = Make("UI Root/GamePlay/TimeLeft");
		main.timerObjects = new[] { Make("UI Root/GamePlay/TimerBar") };
		main.timeleft.SetActive(false);
		main.timerObjects[0].SetActive(false);
		Make("Car");
		foreach (string obstacle in new[] { "hydrant", "PB_upper", "Barrel" })
			Add<Controller_HydPB>(obstacle);
	}

	// The physics engine's report of a collision between two objects of the scene.
	public static void Hit(string obstacle, string by)
	{
		// Both names have to resolve to active objects, because Find returns null otherwise; the
		// collision carries the hitter's transform.
		GameObject.Find(obstacle).SendMessage("OnCollisionEnter", new Collision { transform = GameObject.Find(by).transform });
	}

	public static string Text(string path)
	{
		return GameObject.Find("UI Root/GamePlay/" + path).GetComponent<UILabel>().text;
	}

	static GameObject Prompt(string name)
	{
		Add<UILabel>("UI Root/" + name + "/Label");
		Add<Animation>("UI Root/" + name);
		return Make("UI Root/" + name);
	}

	static T Add<T>(string path) where T : Component, new()
	{
		return Make(path).AddComponent<T>();
	}

	static GameObject Make(string path)
	{
		GameObject go;
		if (made.TryGetValue(path, out go))
			return go;
		// A path with no slash gives -1 and makes a root object; otherwise the parent path is made
		// or reused first, so "UI Root/GamePlay/Score/Label" builds four nested objects, each only
		// once.
		int i = path.LastIndexOf('/');
		go = new GameObject(path.Substring(i + 1));
		if (i > 0)
			go.transform.parent = Make(path.Substring(0, i)).transform;
		return made[path] = go;
	}
}
