/*
 * Turns typed lines into engine actions and holds the button wiring a scene file would give.
 * Scenes calls Calls and Opens while it builds a scene, and Click and Open later use the first
 * wire whose button is active in the hierarchy. Start must run before Run: it resets the engine,
 * drops old wires, registers the build list and loads the first scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the buttons' wiring, as a scene file would hold it, and the typed commands that
/// become frames, taps, keys, tilts and device events.
/// </summary>
public static class Host
{
	/// <summary>
	/// A wire holds either a target and method name, from Calls, or a panel to open, from Opens;
	/// the unused fields stay null. A button with several methods, such as a press and a release,
	/// gets one wire for each method.
	/// </summary>
	class Wire { public GameObject button; public MonoBehaviour target; public string method; public GameObject opens; }
	static readonly List<Wire> wires = new List<Wire>();

	internal static void Calls(GameObject button, MonoBehaviour target, string method)
	{
		wires.Add(new Wire { button = button, target = target, method = method });
	}

	internal static void Opens(GameObject button, GameObject panel) { wires.Add(new Wire { button = button, opens = panel }); }

	/// <summary>Registers the build list and loads the main menu.</summary>
	public static void Start()
	{
		Engine.Reset();
		// Nothing else here removes wires, so this drops them before the new build list adds its
		// own.
		wires.Clear();
		Scenes.Register();
		Engine.Start();
	}

	/// <summary>Runs one command; false once the program should end.</summary>
	public static bool Run(string line)
	{
		// Splits at the first run of spaces only, so "click GarageScript.OnNextClick" gives the
		// verb and the rest as arg; a blank line gives no words and does nothing.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words.Length == 0 ? "" : words[0])
		{
			case "": break;
			case "frames": Engine.RunFrames(int.Parse(arg)); break;
			case "click": Click(arg); break;
			case "open": Open(arg); break;
			case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
			case "tilt": Engine.Tilt(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "suspend": Engine.Suspend(true); break;
			case "resume": Engine.Suspend(false); break;
			// Only "on" restores the network; any other argument, blank too, cuts it.
			case "network": Engine.SetNetwork(arg == "on"); break;
			case "look": Look(); break;
			case "quit": return false;
			default:
				Engine.Output("commands: frames N, click Script.Method, open Name, key Escape, tilt X, suspend, resume, network off|on, look, quit");
				break;
		}
		// False once a script has asked the engine to quit, so the read loop ends.
		return !Engine.quitRequested;
	}

	// A tap on a shown button wired to that public method of the script.
	static void Click(string scriptDotMethod)
	{
		// For "SBHScript.OnSpeedDown" the first part is the script's type name and the last is the
		// method; with no dot both are the same word.
		string[] parts = scriptDotMethod.Split('.');
		Wire wire = wires.FirstOrDefault(w => w.target != null && w.button != null && w.button.activeInHierarchy
			&& w.target.GetType().Name == parts[0] && w.method == parts[parts.Length - 1]);
		if (wire == null)
		{
			Engine.Output("no button on screen for " + scriptDotMethod);
			return;
		}
		// GetMethod with no flags finds public methods only; an exception the method throws is
		// written in the engine's error format, and the program goes on.
		try { wire.target.GetType().GetMethod(wire.method).Invoke(wire.target, null); }
		catch (TargetInvocationException e)
		{
			Engine.Output("[error] " + e.InnerException.GetType().Name + " in " + scriptDotMethod + ": " + e.InnerException.Message);
		}
	}

	static void Open(string name)
	{
		Wire wire = wires.FirstOrDefault(w => w.opens != null && w.button != null && w.button.activeInHierarchy && w.opens.name == name);
		if (wire == null) Engine.Output("no button on screen opens " + name);
		else wire.opens.SetActive(true);
	}

	// What a player sees of each active object.
	static void Look()
	{
		Engine.Output("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.ActiveObjects)
		{
			List<string> seen = new List<string>();
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			Slider bar = go.GetComponent<Slider>();
			Renderer renderer = go.GetComponent<Renderer>();
			Light light = go.GetComponent<Light>();
			if (text != null) seen.Add("text \"" + text.text + "\"");
			if (image != null)
			{
				// An override sprite, when set, is the one shown.
				Sprite sprite = image.overrideSprite ?? image.sprite;
				seen.Add("image " + (image.enabled ? "shown " : "hidden ") + image.color + (sprite == null ? "" : " sprite " + sprite.name));
			}
			if (bar != null) seen.Add("bar " + bar.value.ToString(CultureInfo.InvariantCulture));
			if (renderer != null)
				seen.Add("texture " + (renderer.material.mainTexture == null ? "none" : renderer.material.mainTexture.name) + " offset " + renderer.material.mainTextureOffset);
			if (light != null) seen.Add("light " + light.intensity.ToString(CultureInfo.InvariantCulture));
			if (text == null && image == null && bar == null) seen.Add("at " + go.transform.position);
			Engine.Output("  " + go.name + ": " + string.Join(", ", seen));
		}
	}
}
