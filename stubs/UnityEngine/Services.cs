// Stand-in for the Unity engine's application, storage, sound, animation, UI and achievements
// service (a sign-in service: here it only writes what is reported). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		public static event Action quitting;

		/// <summary>
		/// The folder named by PERSISTENT_DATA_PATH, else the user's local application data folder.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit() { quitting?.Invoke(); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	/// <summary>
	/// Kept in a file under persistentDataPath, so a later launch reads them.
	/// </summary>
	public static class PlayerPrefs
	{
		static string Store { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, int> Load()
		{
			return File.Exists(Store) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Store)) : new Dictionary<string, int>();
		}

		public static bool HasKey(string key) { return Load().ContainsKey(key); }
		public static int GetInt(string key) { return Load().GetValueOrDefault(key); }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			File.WriteAllText(Store, JsonSerializer.Serialize(prefs));
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

		/// <summary>
		/// Malformed text throws ArgumentException, as in Unity.
		/// </summary>
		public static T FromJson<T>(string json)
		{
			try
			{
				return JsonSerializer.Deserialize<T>(json, options);
			}
			catch(JsonException e)
			{
				throw new ArgumentException(e.Message, e);
			}
		}
	}

	public static class Social
	{
		public static readonly List<string> reported = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Achievement " + achievementID);
			reported.Add(achievementID);
			callback(true);
		}
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission, isPlaying;

		public void Play() { isPlaying = true; }
	}

	/// <summary>
	/// A blank placeholder with a name.
	/// </summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag("MainCamera"))?.GetComponent<Camera>(); } }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
