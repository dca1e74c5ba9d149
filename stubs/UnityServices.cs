// Stand-in for Unity's services (not Unity's code): time, saved preferences, logging, the
// application, the screen, immediate GUI, animation, sound and text meshes, as the game's
// scripts call them. What a player would see or hear is written to the console.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Kept in memory; Save writes them to a file in the working directory, which the next launch
	/// reads, as Unity keeps them between launches.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";
		private static Dictionary<string, object> values = load();

		private static Dictionary<string, object> load()
		{
			Dictionary<string, object> loaded = new Dictionary<string, object>();
			if (File.Exists(file)) {
				foreach (string line in File.ReadAllLines(file)) {
					string[] parts = line.Split('\t');
					loaded[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
				}
			}
			return loaded;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values) {
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
			}
			File.WriteAllLines(file, lines);
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key)
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Console.WriteLine("application: quit");
			Engine.quitRequested = true;
		}

		/// <summary>
		/// The scene is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevelAsync(string name)
		{
			Console.WriteLine("application: loading " + name);
			Engine.pendingScene = name;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	/// <summary>
	/// Keeps what OnGUI drew in the last frame, for the host to show.
	/// </summary>
	public static class GUI
	{
		public static List<string> texts = new List<string>();

		public static void Box(Rect position, string text)
		{
			texts.Add(text);
		}

		public static void Label(Rect position, string text)
		{
			texts.Add(text);
		}
	}

	public class Animator : Component
	{
		private Dictionary<string, int> parameters;

		public void SetInteger(string name, int value)
		{
			if (parameters == null) {
				parameters = new Dictionary<string, int>();
			}
			parameters[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return parameters != null && parameters.TryGetValue(name, out value) ? value : 0;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
