using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as a new player would (no saved data) and drives it with the
/// start's own commands; what it checks is what the player sees or what is saved.
/// </summary>
public abstract class Play
{
	// The scripts' statics as the program starts, so that each test (or restart) begins anew.
	static readonly Dictionary<FieldInfo, object> firstStatics = typeof(GameControl).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<"))
		.ToDictionary(f => f, f => f.GetValue(null));

	protected readonly List<string> log = new List<string>();

	protected Play()
	{
		File.Delete(Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"));
		Restart();
	}

	/// <summary>Ends the program, keeping what it saved, and starts it again.</summary>
	protected void Restart()
	{
		foreach (KeyValuePair<FieldInfo, object> field in firstStatics) field.Key.SetValue(null, field.Value);
		Engine.Output = log.Add;
		Host.Start();
	}

	/// <summary>Saved data a player brought from earlier games, then a new start.</summary>
	protected void Saved(params object[] keysAndValues)
	{
		for (int i = 0; i < keysAndValues.Length; i += 2)
			if (keysAndValues[i + 1] is int[]) PlayerPrefsX.SetIntArray((string)keysAndValues[i], (int[])keysAndValues[i + 1]);
			else PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
		PlayerPrefs.Save();
		Restart();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	protected void Frames(int count) { Do("frames " + count); }
	protected void Click(string scriptDotMethod) { Do("click " + scriptDotMethod, "frames 1"); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	protected static Image ImageOf(string name) { return GameObject.Find(name).GetComponent<Image>(); }
	protected static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }
	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected bool Heard(string line) { return log.Any(l => l.StartsWith("[audio]") && l.Contains(line)); }

	protected void ToGarage() { Frames(1); Click("QuitAppMainMenuScript.OnPlayClick"); Frames(1); }
	protected void ToTracks() { ToGarage(); Click("GarageScript.OnPlayClick"); Frames(1); }

	/// <summary>From the main menu to a race on that track (OnSuburbClick...), past the start
	/// countdown.</summary>
	protected void Race(string track = "OnSuburbClick")
	{
		ToTracks();
		Click("GameModeScript." + track);
		Frames(10);
		Assert.Equal("Level1", Scene);
		Frames(201);
	}

	/// <summary>Holds speed in the middle of the road until the first car ahead is hit.</summary>
	protected void DriveIntoTraffic()
	{
		Do("tilt 0");
		Click("SBHScript.OnSpeedDown");
		Until(() => Time.timeScale == 0);
	}

	protected static GameObject Car(string tag) { return Engine.ActiveObjects.FirstOrDefault(o => o.tag == tag); }
	protected static double Number(string text) { return double.Parse(text.Split(':')[1].Trim().Split(' ')[0], CultureInfo.InvariantCulture); }

	/// <summary>Runs frames until the condition holds (at most a minute of play).</summary>
	protected void Until(Func<bool> condition)
	{
		for (int frame = 0; frame < 3600 && !condition(); frame++) Frames(1);
		Assert.True(condition());
	}
}
