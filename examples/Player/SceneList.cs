// The Player's build list, as Unity's build settings would hold it: each scene's name and the code that builds it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SceneList
{
	public static void Register()
	{
		Engine.Scenes.Clear();
		Add("Splash", MenuScenes.Splash);
		Add("MainMenu", MenuScenes.MainMenu);
		Add("new game 1", NguiScenes.Game1);
		Add("new game 2", NguiScenes.Game2);
		Add("new game 3", NguiScenes.Game3);
		Add("new game 4", NguiScenes.Game4);
		Add("new game 5", NguiScenes.Game5);
		Add("new game 6", NguiScenes.Game6);
		Add("new game 7", NguiScenes.Game7);
		Add("OldMainMenu", LegacyScenes.OldMainMenu);
		Add("Game1", LegacyScenes.Game1);
		Add("Game2", LegacyScenes.Game2);
		Add("Game3", LegacyScenes.Game3);
		Add("Game4", LegacyScenes.Game4);
		Add("Game5", LegacyScenes.Game5);
		Add("Game6", LegacyScenes.Game6);
		Add("Ad", LegacyScenes.Ad);
	}

	static void Add(string name, Action build)
	{
		Engine.Scenes.Add(new KeyValuePair<string, Action>(name, build));
	}
}
