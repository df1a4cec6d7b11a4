// Stand-in for the Unity engine (not Unity itself): time, input, records, physics queries, web
// requests and resources as the game's scripts use them. AndroidJavaClass stands for the device's
// native side (its CMS and ad service) and UnityAnalytics for the analytics service: they print
// each call and answer nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime
		{
			get { return timeScale / 60f; }
		}

		public static float timeSinceLevelLoad
		{
			get { return (float)(Host.time - Host.loadTime); }
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static int loadedLevel
		{
			get { return Host.level; }
		}

		public static void LoadLevel(string name)
		{
			Host.LoadLater(name);
		}

		public static void Quit()
		{
			Host.Quit();
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return key != KeyCode.None && key == Host.key;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Host.mouse;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Ints and strings kept in a file, named by the environment variable PLAYERPREFS_FILE
	/// (playerprefs.txt in the working folder when it is not set).
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (string line in File.ReadAllLines(FileName))
						{
							string[] p = line.Split(new char[] { '\t' }, 3);
							values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2];
						}
				}
				return values;
			}
		}

		static string FileName
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static string GetString(string key)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in values)
				lines.Add(p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value);
			File.WriteAllLines(FileName, lines);
		}
	}

	/// <summary>
	/// Tests enabled colliders of active objects, each a box at its object's position: a
	/// BoxCollider2D 1 by 1, a CircleCollider2D 1 across, times the object's localScale.
	/// </summary>
	public static class Physics2D
	{
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			foreach (Collider2D c in Colliders(layerMask))
			{
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float dx = point.x - Math.Max(p.x - Math.Abs(s.x) / 2, Math.Min(point.x, p.x + Math.Abs(s.x) / 2));
				float dy = point.y - Math.Max(p.y - Math.Abs(s.y) / 2, Math.Min(point.y, p.y + Math.Abs(s.y) / 2));
				if (dx * dx + dy * dy <= radius * radius)
					return c;
			}
			return null;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = 2;
			foreach (Collider2D c in Colliders(layerMask))
			{
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float t0 = 0, t1 = 1;
				if (Slab(start.x, end.x - start.x, p.x, Math.Abs(s.x) / 2, ref t0, ref t1)
					&& Slab(start.y, end.y - start.y, p.y, Math.Abs(s.y) / 2, ref t0, ref t1) && t0 < nearest)
				{
					nearest = t0;
					hit.collider = c;
					hit.point = new Vector2(start.x + (end.x - start.x) * t0, start.y + (end.y - start.y) * t0);
				}
			}
			return hit;
		}

		static bool Slab(float from, float length, float centre, float half, ref float t0, ref float t1)
		{
			if (Math.Abs(length) < 1e-6f)
				return Math.Abs(from - centre) <= half;
			float a = (centre - half - from) / length, b = (centre + half - from) / length;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}

		static List<Collider2D> Colliders(int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Host.Live())
				if ((layerMask >> go.layer & 1) == 1)
					foreach (Component c in go.components)
						if (c is Collider2D && ((Collider2D)c).enabled)
							found.Add((Collider2D)c);
			return found;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A GET of its URL, done when it is made; text is the answer's body, empty with an error when
	/// the request fails.
	/// </summary>
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";
		public string error;

		public WWW(string url)
		{
			try
			{
				text = client.GetStringAsync(url).Result;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}
	}

	/// <summary>
	/// Loads a TextAsset from a file of that name, any extension, in the folder Resources under the
	/// working folder.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Directory.Exists("Resources"))
				foreach (string file in Directory.GetFiles("Resources", path + ".*"))
				{
					TextAsset asset = new TextAsset();
					asset.name = path;
					asset.text = File.ReadAllText(file);
					return asset;
				}
			return null;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject();
		}
	}
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string appId)
		{
			System.Console.WriteLine("analytics: started " + appId);
		}
	}
}
