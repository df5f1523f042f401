/*
 * Exercises SpriteAnimation, ButtonsGUIManager with GUIButton, and soundEffectLoader. Each test
 * resets with Play.Fresh, builds what it needs through Build, then advances frames with
 * Engine.Step or a Play.Do script and checks what the components show, raise or return.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The game's own added classes, run through the engine stand-in as the game uses them.
public class GameClassesTests
{
	/// <summary>
	/// Frames may come out of order and may include names outside the prefix; the sprite shows
	/// frames[0] until Play is called.
	/// </summary>
	static SpriteAnimation Animated(params string[] frames)
	{
		Play.Fresh();
		UIAtlas atlas = Build.Atlas("atlas", frames);
		UISprite sprite = Build.Sprite("hippo", null, atlas, frames[0]);
		SpriteAnimation animation = sprite.gameObject.AddComponent<SpriteAnimation>();
		animation.Prefix = "hippo idle";
		animation.FPS = 60;
		animation.RebuildSpriteList();
		return animation;
	}

	/// <summary>
	/// Returns frames + 1 names: the one shown now, then one after each Step, so Shown(animation,
	/// 3) gives four.
	/// </summary>
	static List<string> Shown(SpriteAnimation animation, int frames)
	{
		List<string> shown = new List<string> { animation.GetComponent<UISprite>().spriteName };
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
			shown.Add(animation.GetComponent<UISprite>().spriteName);
		}
		return shown;
	}

	[Fact]
	public void SpriteAnimationPlaysItsPrefixForwardInReverseAndLooping()
	{
		SpriteAnimation animation = Animated("hippo idle 002", "hippo no 001", "hippo idle 001", "hippo idle 003");
		animation.Play(false, false);
		// The sprite began on 002, yet the expected first name is 001. Only names with the prefix
		// play, in order, so "hippo no 001" never shows, and without a loop 003 holds once
		// reached.
		Assert.Equal(new[] { "hippo idle 001", "hippo idle 002", "hippo idle 003", "hippo idle 003" }, Shown(animation, 3));
		Assert.False(animation.isPlaying);

		animation.Play(true, false);
		Assert.Equal(new[] { "hippo idle 003", "hippo idle 002", "hippo idle 001" }, Shown(animation, 2));

		animation.Play(false, true);
		// Looping wraps from 003 back to 001 and keeps isPlaying true.
		Assert.Equal(new[] { "hippo idle 001", "hippo idle 002", "hippo idle 003", "hippo idle 001" }, Shown(animation, 3));
		Assert.True(animation.isPlaying);
	}

	[Fact]
	public void PlayAndThenReverseEndsWhereItBeganAndStops()
	{
		SpriteAnimation animation = Animated("hippo idle 001", "hippo idle 002", "hippo idle 003");
		animation.PlayAndThenReverse();
		// Eight steps leave room for the run up to 003 and back down to 001.
		List<string> shown = Shown(animation, 8);
		Assert.Contains("hippo idle 003", shown);
		Assert.Equal("hippo idle 001", shown[shown.Count - 1]);
		Assert.False(animation.isPlaying);
	}

	[Fact]
	public void ButtonsGUIManagerRaisesTheButtonPressedAndReleasedUnlessLocked()
	{
		Play.Fresh();
		Camera cam = Build.Cam("Camera", 5);
		Build.Obj("buttons").AddComponent<ButtonsGUIManager>().cam = cam;
		GameObject game1 = Build.Obj("game1", null, -2, 0, 1);
		Build.Box(game1, 1, 1).gameObject.AddComponent<GUIButton>();
		Build.Box(Build.Obj("game2", null, 2, 0, 1), 1, 1).gameObject.AddComponent<GUIButton>();
		List<string> raised = new List<string>();
		ButtonsGUIManager.SceneButton += button => raised.Add(button.name);

		// Only the tap counts; the drag from game1 to game2 must raise nothing.
		Play.Do("tap game1", "drag game1 game2");
		Assert.Equal(new[] { "game1" }, raised);

		// With the static lock on, a tap leaves the list unchanged.
		ButtonsGUIManager.screenLocked = true;
		Play.Do("tap game2");
		Assert.Equal(new[] { "game1" }, raised);
	}

	[Fact]
	public void SoundEffectLoaderLoadsByLanguageAndPlayReturnsTheLength()
	{
		Play.Fresh();
		string resources = Path.Combine(Path.GetTempPath(), "games-tests-resources");
		Directory.CreateDirectory(Path.Combine(resources, "sfx", "heb", "mainmenu"));
		File.WriteAllBytes(Path.Combine(resources, "sfx", "heb", "mainmenu", "game3.wav"), Wav(2));
		// ResourcesPath is global, so the finally block puts it back even when an assert fails.
		string before = Engine.ResourcesPath;
		Engine.ResourcesPath = resources;
		try
		{
			soundEffectLoader loader = Build.Obj("sfx").AddComponent<soundEffectLoader>();
			Assert.Equal(0, loader.Play());
			staticsManager.SelectedLanguage = "heb";
			loader.LoadClip("mainmenu/game3");
			// Compared to two decimal places against the two-second clip under sfx/heb; with eng
			// no file is found there, so Play returns 0 again.
			Assert.Equal(2, loader.Play(), 2);
			Assert.True(loader.GetComponent<AudioSource>().isPlaying);
			staticsManager.SelectedLanguage = "eng";
			loader.LoadClip("mainmenu/game3");
			Assert.Equal(0, loader.Play());
		}
		finally
		{
			Engine.ResourcesPath = before;
		}
	}

	// A silent PCM wave of some seconds: 8 kHz, mono, 8 bit.
	static byte[] Wav(int seconds)
	{
		// Header for 8 kHz, mono, 8-bit PCM: byte rate 8000 and block align 1, so two seconds is
		// 16000 data bytes in a 16044-byte file.
		int data = 8000 * seconds;
		MemoryStream stream = new MemoryStream();
		BinaryWriter w = new BinaryWriter(stream);
		w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
		w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
		return stream.ToArray();
	}
}
