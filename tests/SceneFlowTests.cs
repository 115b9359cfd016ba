/*
 * Tests for scene flow that step a simulated engine frame by frame and check what each frame drew,
 * which levels got built and which objects still exist. Each test sets up its levels and
 * components, drives time with Run, RunFrame or Press, then asserts on Engine.drawn, on component
 * fields or on objects' truth values. The constructor resets the engine first, so tests that add
 * levels and objects do not see each other's leftovers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneFlowTests
{
	/// <summary>
	/// A 1x1 texture used only as a marker, so a logo or bar draw can be found in Engine.drawn by
	/// reference.
	/// </summary>
	readonly Texture2D blank = new Texture2D(1, 1, TextureFormat.ARGB32, false);

	public SceneFlowTests()
	{
		// xUnit builds a new instance for each test, so this reset runs before every fact.
		Engine.Reset();
	}

	internal static void Run(float seconds, float frame = 0.1f)
	{
		// Rounding gives the frame count: 1.9 / 0.1 in floats can come out just under 19, and
		// plain truncation would then run only 18 frames.
		for (int i = 0; i < (int)System.Math.Round(seconds / frame); i++)
			Engine.RunFrame(frame);
	}

	internal static bool Shows(string text)
	{
		// Looks only at Engine.drawn as it stands after the last frame run.
		return Engine.drawn.Any(d => d.text == text);
	}

	[Fact]
	public void SplashShowsLogoThenFadesOutToTitle()
	{
		bool titleBuilt = false;
		Engine.levels.Add(new Level { name = "Title", progress = 1, build = () => titleBuilt = true });
		GameObject splash = new GameObject("Splash");
		SplashGUI gui = splash.AddComponent<SplashGUI>();
		gui.splashTime = 2;
		gui.logo = blank;
		SceneTransition fade = splash.AddComponent<SceneTransition>();
		fade.triggered = true;
		splash.AddComponent<SceneManager>();

		// With splashTime 2, the logo is still up at 1.9 s and the fade has turned to FadeOut by
		// 2.1 s, while Title is built only once that fade ends.
		Run(1.9f);
		Assert.Contains(Engine.drawn, d => d.image == blank);
		Assert.True(Shows("Presents"));
		Assert.Equal(TransitionType.FadeIn, fade.transitionType);
		Run(0.2f);
		Assert.Equal(TransitionType.FadeOut, fade.transitionType);
		Assert.False(titleBuilt);
		Run(1.2f);
		Assert.True(titleBuilt);
		// A destroyed object converts to false, so this checks that the splash object was removed
		// by the load.
		Assert.False(splash);
	}

	[Fact]
	public void SceneChangeWaitsForStreamingThenFadesAndLoads()
	{
		bool gameBuilt = false;
		Level game = new Level { name = "Game", progress = 0.5f, build = () => gameBuilt = true };
		Engine.levels.Add(game);
		// Nonzero streamed bytes put the loading status into play, and the Game level reports 50%
		// until its progress is set to 1.
		Application.streamedBytes = 1000;
		GameObject title = new GameObject("Title");
		title.AddComponent<SceneManager>();
		SceneTransition fade = title.AddComponent<SceneTransition>();
		title.AddComponent<LoadingStatusGUI>().showOverallStatus = false;
		MenuMusic music = new GameObject("Music").AddComponent<MenuMusic>();
		AudioSource source = music.gameObject.AddComponent<AudioSource>();

		SceneManager.LoadScene("Game", true);
		Run(1);
		Assert.True(Shows("50%"));
		// The fade stays untriggered while the target level is still streaming.
		Assert.False(fade.triggered);
		game.progress = 1;
		Run(0.5f);
		Assert.Equal(TransitionType.FadeOut, fade.transitionType);
		Assert.False(gameBuilt);
		Assert.True(music);
		Run(0.7f);
		Assert.True(gameBuilt);
		Assert.False(music);
		Assert.False(source);
	}

	[Fact]
	public void SceneChangeWithoutManagerLoadsAtOnceKeepingMusicUnlessAsked()
	{
		bool titleBuilt = false;
		Engine.levels.Add(new Level { name = "Title", progress = 1, build = () => titleBuilt = true });
		MenuMusic music = new GameObject("Music").AddComponent<MenuMusic>();
		AudioSource source = music.gameObject.AddComponent<AudioSource>();

		// With no SceneManager component in the scene, the load happens on the next frame with no
		// fade.
		SceneManager.LoadScene("Title");
		Engine.RunFrame(0.1f);
		Assert.True(titleBuilt);
		Assert.True(music);

		SceneManager.LoadScene("Title", true);
		// Passing true removes the music at once, before any frame runs.
		Assert.False(source);
	}

	[Fact]
	public void FadeOverlayFollowsSpeedAndPausesUnlessRunWhenPaused()
	{
		SceneTransition fade = new GameObject("Fade").AddComponent<SceneTransition>();
		fade.transitionTexture = blank;
		fade.triggered = true;
		fade.speed = 2;
		Engine.RunFrame(0.25f);
		// Speed 2 over 0.25 s gives alpha 0.5.
		Assert.Equal(0.5f, Engine.drawn.Single().color.a, 3);
		Engine.RunFrame(0.25f);
		Assert.True(fade.completed);
		Assert.Empty(Engine.drawn);

		fade.Clear();
		fade.transitionType = TransitionType.FadeOut;
		fade.triggered = true;
		Engine.RunFrame(0.25f);
		Assert.Equal(0.5f, Engine.drawn.Single().color.a, 3);
		Time.timeScale = 0;
		Engine.RunFrame(0.25f);
		Assert.Equal(0.5f, Engine.drawn.Single().color.a, 3);
		// Paused, it follows real time since the fade was triggered.
		fade.runWhenPaused = true;
		Engine.RunFrame(0.1f);
		// 0.5 + 2 × 0.1 = 0.7; the next 0.2 s would pass 1, and alpha holds at 1.
		Assert.Equal(0.7f, Engine.drawn.Single().color.a, 3);
		Engine.RunFrame(0.2f);
		Assert.True(fade.completed);
		Assert.Equal(1, Engine.drawn.Single().color.a);
	}

	[Fact]
	public void OverallLoadingBarShowsLastLevelWhileStreaming()
	{
		// The bar tracks the last level in the list, so the finished Splash level does not hide
		// the 40%.
		Level last = new Level { name = "Game", progress = 0.4f };
		Engine.levels.Add(new Level { name = "Splash", progress = 1 });
		Engine.levels.Add(last);
		new GameObject("Status").AddComponent<LoadingStatusGUI>().barTexture = blank;
		Engine.RunFrame(0.1f);
		Assert.Empty(Engine.drawn);

		Application.streamedBytes = 1000;
		Engine.RunFrame(0.1f);
		Assert.True(Shows("Loading."));
		Assert.True(Shows("40%"));
		Assert.Equal(116, Engine.drawn.Single(d => d.image == blank).rect.width, 3);
		Run(2);
		// The dots in the label grow as time passes.
		Assert.True(Shows("Loading..."));
		last.progress = 1;
		Engine.RunFrame(0.1f);
		Assert.Empty(Engine.drawn);
	}

	[Fact]
	public void MenuMusicSurvivesLoadAndRestartsOnlyForNewClipName()
	{
		Engine.levels.Add(new Level { name = "Title", progress = 1, build = () => { } });
		GameObject musicObject = new GameObject("Music");
		AudioSource source = musicObject.AddComponent<AudioSource>();
		MenuMusic music = musicObject.AddComponent<MenuMusic>();
		GameObject other = new GameObject("Other");
		music.SetAudioClip(new AudioClip("Theme"));
		Assert.True(source.isPlaying);

		Application.LoadLevel("Title");
		Engine.RunFrame(0.1f);
		// The plain object goes with the load while the music object and its source stay.
		Assert.False(other);
		Assert.True(music);
		Assert.True(source);
		source.Stop();
		music.SetAudioClip(new AudioClip("Theme"));
		// The same clip name does not restart a stopped source; only a new name does.
		Assert.False(source.isPlaying);
		music.SetAudioClip(new AudioClip("Battle"));
		Assert.True(source.isPlaying);
		Assert.Equal("Battle", source.clip.name);
	}

	[Fact]
	public void VolumeKeysMuteStepWithinRangeAndShowOverlay()
	{
		new GameObject("Volume").AddComponent<VolumeControl>();
		Press(KeyCode.RightBracket);
		// Volume is shown on a 0–10 scale, and each bracket press steps it by 0.1.
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Shows("Volume"));
		Assert.True(Shows("10"));
		for (int i = 0; i < 5; i++)
			Press(KeyCode.LeftBracket);
		Assert.Equal(0.5f, AudioListener.volume, 3);
		Assert.True(Shows("5"));
		Press(KeyCode.M);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Shows("-Muted-"));
		Press(KeyCode.M);
		Assert.Equal(0.5f, AudioListener.volume, 3);
		for (int i = 0; i < 6; i++)
			Press(KeyCode.LeftBracket);
		// Six steps down from 0.5 stop at 0.
		Assert.Equal(0, AudioListener.volume);
		Run(4.8f);
		Assert.True(Shows("Volume"));
		Run(0.3f);
		// The overlay goes away between 4.8 s and 5.1 s after the last key.
		Assert.Empty(Engine.drawn);
	}

	static void Press(KeyCode key)
	{
		// The key only takes effect in the frame that follows, which also moves the overlay timer
		// on by 0.1 s.
		Engine.PressKey(key);
		Engine.RunFrame(0.1f);
	}
}
