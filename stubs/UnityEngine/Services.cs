// Stand-in for the Unity engine's services: PlayerPrefs kept in a file of the working folder, the
// console log, scene loading recorded by name, placeholder resources, WWW over real http(s) and
// file://, coroutine waits, sign-in (a stand-in that answers false unless the host says otherwise)
// and audio (a device: it prints what would play).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.json";
		private static Dictionary<string, string> strings;
		private static Dictionary<string, int> ints;

		public static string GetString(string key)
		{
			Load();
			string value;
			return strings.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static int GetInt(string key)
		{
			Load();
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetString(string key, string value)
		{
			Load();
			strings[key] = value;
			// The whole file is written again on each set, unlike Unity, which keeps changes in
			// memory until PlayerPrefs.Save or the application quits.
			Save();
		}

		public static void SetInt(string key, int value)
		{
			Load();
			ints[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			strings = new Dictionary<string, string>();
			ints = new Dictionary<string, int>();
			File.Delete(FileName);
		}

		private static void Load()
		{
			if (strings != null)
			{
				return;
			}
			strings = new Dictionary<string, string>();
			ints = new Dictionary<string, int>();
			if (File.Exists(FileName))
			{
				JsonElement saved = JsonDocument.Parse(File.ReadAllText(FileName)).RootElement;
				strings = saved.GetProperty("strings").Deserialize<Dictionary<string, string>>();
				ints = saved.GetProperty("ints").Deserialize<Dictionary<string, int>>();
			}
		}

		private static void Save()
		{
			File.WriteAllText(FileName, JsonSerializer.Serialize(new { strings, ints }));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer
	}

	public enum SystemLanguage
	{
		English,
		Russian,
		German
	}

	/// <summary>Scenes are not part of the project: a load records the scene's name.</summary>
	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string loadedLevelName { get; set; } = string.Empty;
		public static string openedURL { get; set; } = string.Empty;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("[scene] " + name);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			LoadLevel(levelName);
			return new AsyncOperation();
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("[open url] " + url);
		}
	}

	/// <summary>No assets ship: a load gives a blank placeholder object named after the path's last part.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			// Any path gives a new object here, even one with no asset, unlike Unity, which
			// returns null when nothing is found at the path.
			return new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
		}
	}

	public class AsyncOperation
	{
		/// <summary>
		/// Always done here, unlike Unity, where isDone turns true only once the load has finished.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine
	{
	}

	/// <summary>A real GET over http(s), or a read of a file:// address.</summary>
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task request;

		public WWW(string url)
		{
			request = Fetch(url);
		}

		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }

		private async Task Fetch(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					text = await File.ReadAllTextAsync(new Uri(url).LocalPath);
					return;
				}
				using (HttpResponseMessage response = await client.GetAsync(url))
				{
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode)
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	/// <summary>Sign-in and leaderboards: a stand-in; sign-in fails unless the host sets signInSucceeds.</summary>
	public static class Social
	{
		public static bool signInSucceeds;
		public static Leaderboard lastLeaderboard;
		public static readonly LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("[social] leaderboard shown");
		}

		public static Leaderboard CreateLeaderboard()
		{
			lastLeaderboard = new Leaderboard();
			return lastLeaderboard;
		}
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			callback(Social.signInSucceeds);
		}
	}

	public class Leaderboard
	{
		public string id;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("[audio] " + (clip ? clip.name : "no clip") + " at " + position);
		}
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; private set; }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
