/*
 * Prepares each test through static state: Fresh resets the engine, registers scenes, empties
 * Trace and routes engine output into it, picks a new prefs path, seeds Random and sets
 * reachability, and then Start loads a scene and steps one frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the Player does, with its own PlayerPrefs file and seed, and keeps the trace.
public static class Play
{
	public static readonly List<string> Trace = new List<string>();

	public static void Start(string scene, bool online = false, int seed = 1)
	{
		Fresh(online, seed);
		Engine.LoadScene(scene);
		Engine.Step();
	}

	public static void Fresh(bool online = false, int seed = 1)
	{
		Engine.Reset();
		SceneList.Register();
		Trace.Clear();
		Engine.Output = Trace.Add;
		// A new GUID in each file name keeps one test's saved preferences from reaching the next.
		Engine.PrefsPath = Path.Combine(Path.GetTempPath(), "games-tests-" + Guid.NewGuid().ToString("N") + ".txt");
		UnityEngine.Random.InitState(seed);
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		NewMainMenuManager.isIntroNeeded = true;
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Execute(command);
	}

	public static bool Traced(string line)
	{
		return Trace.Contains(line);
	}

	public static void NoErrors()
	{
		Assert.DoesNotContain(Trace, l => l.StartsWith("[error]"));
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		// GameObject.Find gives null for a missing or inactive object, so the test fails here and
		// the message names the object.
		Assert.True(go != null, "no active object " + name);
		return go.GetComponent<T>();
	}
}
