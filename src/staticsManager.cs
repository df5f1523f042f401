/*
 * Keeps persistent settings in PlayerPrefs: level progress for each game, the language code and
 * two link strings. It also supplies two fixed camera values.
 */
using UnityEngine;

public static class staticsManager
{
	/// <summary>
	/// Level getters return 1 when nothing is stored. Setters wrap any value above the game's last
	/// level back to 1, so setting 19 here stores 1. Zero or negative values are stored unchanged.
	/// </summary>
	public static int game2Levels
	{
		get
		{
			return PlayerPrefs.GetInt("game2", 1);
		}
		set
		{
			//if we are in the current levels
			if(value <= 18)
				PlayerPrefs.SetInt("game2", value);
			else
				PlayerPrefs.SetInt("game2", 1);
		}
	}
	public static int game3Levels
	{
		get
		{
			return PlayerPrefs.GetInt("game3", 1);
		}
		set
		{
			//if we are in the current levels
			if(value <= 20)
				PlayerPrefs.SetInt("game3", value);
			else
				PlayerPrefs.SetInt("game3", 1);
		}
	}
	public static int game4Levels
	{
		get
		{
			return PlayerPrefs.GetInt("game4", 1);
		}
		set
		{
			//if we are in the current levels
			if(value <= 19)
				PlayerPrefs.SetInt("game4", value);
			else
				PlayerPrefs.SetInt("game4", 1);
		}
	}

	public static int game6Levels
	{
		get
		{
			return PlayerPrefs.GetInt("game6", 1);
		}
		set
		{
			//if we are in the current levels
			if(value <= 20)
				PlayerPrefs.SetInt("game6", value);
			else
				PlayerPrefs.SetInt("game6", 1);
		}
	}

	/// <summary>
	/// Defaults to eng. XMLUtil uses this value as the element name to look up.
	/// </summary>
	public static string SelectedLanguage
	{
		get
		{
			return PlayerPrefs.GetString("lang", "eng");
		}
		set
		{
			PlayerPrefs.SetString("lang", value);
		}
	}

	/// <summary>
	/// Each link getter returns its built-in default until a value is stored under its key.
	/// </summary>
	public static string AdUrl
	{
		get
		{
			return PlayerPrefs.GetString("adUrl", "http://images.example/place+commercial+here.jpg");
		}
		set
		{
			PlayerPrefs.SetString("adUrl", value);
		}
    }

	public static string MoreApps
	{
		get
		{
			return PlayerPrefs.GetString("moreApps", "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg");
		}
		set
		{
			PlayerPrefs.SetString("moreApps", value);
		}
	}

	/// <summary>
	/// Constants exposed as properties with no setter.
	/// </summary>
	public static float OrthoCameraView
	{
		get
		{
			return 10.0f;
		}
	}

	public static float CameraView
	{
		get
		{
			return 60.0f;
		}
	}
}
