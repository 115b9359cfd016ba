// Plain stand-in for the Unity engine, which can't run here: GUI, levels, time and keys, and the
// engine's part (Engine) that a host calls to run frames and read what would be drawn and played.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32
	}

	public class Texture2D : Object
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			pixels = new Color[width * height];
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}

		public void Apply()
		{
		}
	}

	public class GUISkin : Object
	{
	}

	public class GUIContent
	{
		public string text;
		public Texture2D image;

		public GUIContent(string text, Texture2D image)
		{
			this.text = text;
			this.image = image;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white;

		public static void Label(Rect position, string text, string style)
		{
			Engine.drawn.Add(new Drawn(position, text, null, style, color));
		}

		public static void Label(Rect position, GUIContent content, string style)
		{
			Engine.drawn.Add(new Drawn(position, content.text, content.image, style, color));
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.drawn.Add(new Drawn(position, null, image, null, color));
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		// Set by the host as the game's data streams in.
		public static int streamedBytes;

		public static int levelCount { get { return Engine.levels.Count; } }

		public static float GetStreamProgressForLevel(int levelIndex)
		{
			return Engine.levels[levelIndex].progress;
		}

		public static float GetStreamProgressForLevel(string levelName)
		{
			return Engine.Level(levelName).progress;
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return GetStreamProgressForLevel(levelName) >= 1.0f;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1.0f;
		public static float realtimeSinceStartup;
		public static float timeSinceLevelLoad;
	}

	public enum KeyCode
	{
		M,
		LeftBracket,
		RightBracket
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public class Level
	{
		public string name;
		// Stream progress, 0 to 1.
		public float progress;
		// Makes the level's GameObjects when it loads.
		public Action build;
	}

	public record Drawn(Rect rect, string text, Texture2D image, string style, Color color);

	public record PlayedClip(AudioClip clip, Vector3 position);

	/// <summary>
	/// The engine's part, called by the host: levels, frames, keys, and what was drawn and played.
	/// </summary>
	public static class Engine
	{
		public static readonly List<Level> levels = new List<Level>();
		// What OnGUI drew in the last frame, in order.
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static readonly List<PlayedClip> clipsPlayed = new List<PlayedClip>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static string levelToLoad;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Destroys every GameObject and forgets levels, time, keys, volume and records.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects.ToList())
				Object.Destroy(gameObject);
			levels.Clear();
			drawn.Clear();
			clipsPlayed.Clear();
			contacts.Clear();
			keysPressed.Clear();
			levelToLoad = null;
			Application.streamedBytes = 0;
			AudioListener.volume = 1.0f;
			GUI.color = Color.white;
			Time.timeScale = 1.0f;
			Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0.0f;
		}

		/// <summary>
		/// The key counts as pressed down in the next frame only.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			keysPressed.Add(key);
		}

		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.realtimeSinceStartup += seconds;
			Time.timeSinceLevelLoad += Time.deltaTime;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();

			ForEachScript(script =>
			{
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			});
			ForEachScript(script => Call(script, "Update"));
			SendContacts();
			drawn.Clear();
			ForEachScript(script =>
			{
				GUI.color = Color.white;
				Call(script, "OnGUI");
			});
			keysDown.Clear();

			if (levelToLoad != null)
			{
				Level level = Level(levelToLoad);
				levelToLoad = null;
				foreach (GameObject gameObject in objects.ToList())
				{
					if (!gameObject.keptOnLoad)
						Object.Destroy(gameObject);
				}
				level.build();
				Time.timeSinceLevelLoad = 0.0f;
			}
		}

		internal static Level Level(string name)
		{
			return levels.First(level => level.name == name);
		}

		internal static IEnumerable<Collider> EnabledColliders()
		{
			return objects.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled);
		}

		/// <summary>
		/// Calls a script's method by name, private as Unity has them; a missing one is skipped.
		/// </summary>
		internal static void Call(object target, string method, object argument = null)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		static void ForEachScript(Action<MonoBehaviour> action)
		{
			foreach (MonoBehaviour script in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			{
				if (script && script.enabled)
					action(script);
			}
		}

		// Sends the enter message to both sides of each pair of colliders that began to overlap.
		static void SendContacts()
		{
			List<Collider> colliders = EnabledColliders().ToList();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					float reach = a.radius + b.radius;
					if (a.gameObject == b.gameObject || (a.transform.position - b.transform.position).sqrMagnitude >= reach * reach)
						continue;
					touching.Add((a, b));
					if (contacts.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			contacts = touching;
		}

		static void Send(GameObject gameObject, string message, object argument)
		{
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				if (script)
					Call(script, message, argument);
			}
		}
	}
}
