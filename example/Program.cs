// Does the engine's part on the stand-in: builds the levels from the game's scripts, streams their
// data in, runs frames at 10 a second and prints what a person would see and hear. It also stands
// in for the title menu and the player's controls, which are not part of these sources.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static readonly GUISkin skin = new GUISkin();
	static AudioSource music, sharkSound;
	static Player player;
	static Shark shark;
	static float gameLoadedAt = -1;

	static void Say(string text)
	{
		// Prefixes each line with the engine clock, five wide with one decimal, so 5.6 seconds
		// prints as "  5.6s" before the text.
		Console.WriteLine(string.Format("{0,5:0.0}s {1}", Time.realtimeSinceStartup, text));
	}

	static Texture2D Art(string name)
	{
		return new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = name };
	}

	/// <summary>
	/// Each component gets a GameObject of its own. AddComponent runs the script's Awake at once,
	/// so fields the caller sets after Add reach the script only by Start, which the next RunFrame
	/// calls.
	/// </summary>
	static T Add<T>(string name, Vector3 position = new Vector3()) where T : Component, new()
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		return gameObject.AddComponent<T>();
	}

	static void AddCollider(Component owner, float radius, bool isTrigger)
	{
		Collider collider = owner.gameObject.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = isTrigger;
	}

	static void AddLoadingStatus()
	{
		LoadingStatusGUI status = Add<LoadingStatusGUI>("Loading status");
		status.barTexture = Art("Loading bar");
		status.skin = skin;
	}

	static void BuildSplash()
	{
		Say("level Splash loaded");
		SplashGUI splash = Add<SplashGUI>("Splash");
		splash.skin = skin;
		splash.logo = Art("Logo");
		splash.splashTime = 3;
		SceneTransition fade = splash.gameObject.AddComponent<SceneTransition>();
		fade.transitionTexture = Art("Fade");
		fade.triggered = true;
		splash.gameObject.AddComponent<SceneManager>();
		AddLoadingStatus();
		music = Add<AudioSource>("Menu music");
		music.gameObject.AddComponent<MenuMusic>().SetAudioClip(new AudioClip("Menu theme"));
		VolumeControl volume = Add<VolumeControl>("Volume control");
		volume.barTexture = Art("Volume bar");
		volume.skin = skin;
	}

	static void BuildTitle()
	{
		Say("level Title loaded");
		SceneManager manager = Add<SceneManager>("Title");
		manager.gameObject.AddComponent<SceneTransition>().transitionTexture = Art("Fade");
		AddLoadingStatus();
	}

	static void BuildGame()
	{
		Say("level Game loaded");
		// Level builds run at the end of RunFrame, after the clock has moved, so MovePlayer's time
		// 0 is the close of the frame that built Game.
		gameLoadedAt = Time.realtimeSinceStartup;
		Add<Messenger>("Messenger").skin = skin;
		player = Add<Player>("Player", new Vector3(20, 0, 0));
		AddCollider(player, 1.5f, false);
		shark = Add<Shark>("Shark", new Vector3(-12, -39, 25));
		AddCollider(shark, 1, false);
		sharkSound = shark.gameObject.AddComponent<AudioSource>();
		sharkSound.clip = new AudioClip("Shark theme");
		shark.player = player;
		shark.eyes = shark.transform;
		ZeusBolt bolt = Add<ZeusBolt>("Zeus bolt", new Vector3(10, 0, 0));
		AddCollider(bolt, 1, true);
		bolt.gameObject.AddComponent<Renderer>();
		bolt.gameObject.AddComponent<ParticleSystem>();
		bolt.collectSound = new AudioClip("Bolt thunder");
		ZeusPortal portal = Add<ZeusPortal>("Zeus portal", new Vector3(0, 0, 10));
		AddCollider(portal, 2, true);
		portal.collectSound = new AudioClip("Portal whoosh");
	}

	// The player's controls: to the bolt, back, into the portal, then toward the shark.
	static void MovePlayer(float time)
	{
		// Times are seconds since Game loaded. The portal window [3, 3.05) is narrower than one
		// 0.1 s frame, so the player stands in it for at most one frame, and nothing moves it
		// between 3.05 and 4. The chase step is 0.4 units a frame, and normalized gives zero once
		// on top of the shark, so it stops there.
		if (time < 1)
			return;
		else if (time < 2)
			player.transform.position = new Vector3(10, 0, 0);
		else if (time < 3)
			player.transform.position = new Vector3(20, 0, 0);
		else if (time < 3.05f)
			player.transform.position = new Vector3(0, 0, 10);
		else if (time > 4)
			player.transform.position += (shark.transform.position - player.transform.position).normalized * 0.4f;
	}

	static void Main()
	{
		// Level order matters: the loop addresses Title and Game as levels[1] and levels[2].
		// Splash starts fully streamed so it can load at once.
		Engine.levels.Add(new Level { name = "Splash", progress = 1, build = BuildSplash });
		Engine.levels.Add(new Level { name = "Title", build = BuildTitle });
		Engine.levels.Add(new Level { name = "Game", build = BuildGame });
		// Only queued: Splash is built at the end of the first RunFrame, so frame 0 draws nothing.
		Application.LoadLevel("Splash");
		string shown = "", sounds = "";
		float volume = AudioListener.volume;
		int clipsPrinted = 0;
		// Runs at most 600 frames, 60 seconds, and stops after the frame in which the player's
		// game ends; player tests false until Game builds it.
		for (int frame = 0; frame < 600 && !(player && player.gameIsOver); frame++)
		{
			float time = frame * 0.1f;
			// The data streams in a second at a time: Title in 3 seconds, Game in 8.
			Engine.levels[1].progress = Math.Min(1, (float)Math.Floor(time) / 3);
			// At frame 55, time 5.5, Floor gives 5 and Game stands at 5/8 = 0.625, so it can't be
			// loaded yet; it reaches 1 at 8 s.
			Engine.levels[2].progress = Math.Min(1, (float)Math.Floor(time) / 8);
			Application.streamedBytes = (int)(20661774 * Engine.levels[2].progress);
			if (frame == 55)
				SceneManager.LoadScene("Game", true);
			// PressKey holds a key down for the next RunFrame only, so each of these is a single
			// key-down.
			if (frame == 20 || frame == 30)
				Engine.PressKey(KeyCode.M);
			if (frame == 40)
				Engine.PressKey(KeyCode.RightBracket);
			if (frame == 45)
				Engine.PressKey(KeyCode.LeftBracket);
			// Moved before RunFrame so that frame's Update and contact checks see the new
			// position.
			if (player)
				MovePlayer(time - gameLoadedAt);
			Engine.RunFrame(0.1f);
			// Drawn text is shown as is, a textless image as [name alpha], and an empty entry is
			// dropped; Distinct merges repeats, such as a shadow label's two draws of the same
			// text.
			string nowShown = string.Join(" | ", Engine.drawn.Select(d => string.IsNullOrEmpty(d.text) ? (d.image ? string.Format("[{0} {1:0.0}]", d.image.name, d.color.a) : null) : d.text).Where(s => s != null).Distinct());
			if (nowShown != shown)
				Say("shows: " + ((shown = nowShown) == "" ? "nothing" : shown));
			// clipsPlayed only grows between resets, so skipping the count already printed prints
			// each clip once.
			foreach (PlayedClip played in Engine.clipsPlayed.Skip(clipsPrinted))
				Say("plays " + played.clip.name + " at " + played.position);
			clipsPrinted = Engine.clipsPlayed.Count;
			// A source destroyed with its level tests false through Object's bool conversion and
			// is left out.
			string nowSounds = string.Join(", ", new[] { music, sharkSound }.Where(s => s && s.isPlaying).Select(s => s.clip.name));
			if (nowSounds != sounds)
				Say("playing: " + ((sounds = nowSounds) == "" ? "nothing" : sounds));
			if (AudioListener.volume != volume)
				Say("volume " + (volume = AudioListener.volume));
		}
	}
}
