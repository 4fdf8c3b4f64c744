// Stand-in for the Unity engine services: time, screen, camera, input, application, resources, player prefs, rendering data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1f / 60, smoothDeltaTime = 1f / 60, time;
		public static int frameCount;
	}

	public static class Screen { public static int width = 640, height = 960; }

	public enum TransparencySortMode { Orthographic }
	public enum FullScreenMovieControlMode { CancelOnInput }
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum KeyCode { Escape = 27 }

	public class Camera : Component
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public TransparencySortMode transparencySortMode;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// Takes the first camera on any active object here, unlike Unity, which looks for an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Camera>().FirstOrDefault();
		float Half(float depth) => orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		/// <summary>
		/// Ignores the camera's rotation and assumes it looks along +z, unlike Unity, which applies
		/// the full view and projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var p = transform.position;
			float h = Half(s.z);
			return new Vector3(p.x + (s.x / Screen.width - .5f) * 2 * h * aspect, p.y + (s.y / Screen.height - .5f) * 2 * h, p.z + s.z);
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static UnityEngine.Touch? t;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>
		/// At most one touch exists here and GetTouch ignores its index; Unity reports every
		/// finger.
		/// </summary>
		public static int touchCount => t.HasValue ? 1 : 0;
		public static UnityEngine.Touch GetTouch(int i) => t.Value;
		public static bool GetKeyDown(KeyCode k) => keys.Contains(k);
		// Host side: the touch and key hold for the next Step only.
		public static void Touch(Vector2 screenPos, TouchPhase phase)
		{
			t = new UnityEngine.Touch { position = screenPos, phase = phase };
		}
		public static void Press(KeyCode key) => keys.Add(key);
		internal static void Clear() { t = null; keys.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool isPlaying = true, quit;
		public static void OpenURL(string url) => Host.Log("[url] " + url);
		public static void Quit() { quit = true; Host.Log("[quit]"); }
		public static void LoadLevel(int index) { if (Host.inStep) Host.pending = index; else Host.LoadScene(index); }
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text = "") { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads only .txt files from a Resources folder beside the binary and ignores type, giving
		/// a TextAsset or null, unlike Unity, which loads any asset type.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(f) ? new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } : null;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> d;
		static readonly CultureInfo CI = CultureInfo.InvariantCulture;
		static string FileName => Environment.GetEnvironmentVariable("PLAYERPREFS") is string s && s != "" ? s : "PlayerPrefs.txt";
		static Dictionary<string, string> D { get { if (d == null) Reload(); return d; } }
		public static void Reload()
		{
			d = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (var l in File.ReadAllLines(FileName)) { int i = l.IndexOf('='); if (i > 0) d[l.Substring(0, i)] = l.Substring(i + 1); }
		}
		public static void Save() => File.WriteAllLines(FileName, D.Select(p => p.Key + "=" + p.Value));
		/// <summary>
		/// Every set writes the file at once, while Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Set(string k, string v) { D[k] = v; Save(); }
		public static void SetInt(string key, int v) => Set(key, v.ToString(CI));
		public static void SetString(string key, string v) => Set(key, v);
		public static int GetInt(string key, int def = 0) => D.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CI, out var v) ? v : def;
		public static string GetString(string key, string def = "") => D.TryGetValue(key, out var s) ? s : def;
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static void DeleteAll() { D.Clear(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object m) => Host.Log(m?.ToString());
		public static void LogError(object m) => Host.Log(m?.ToString());
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Material : Object { public Texture mainTexture = new Texture(); }
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material sharedMaterial = new Material();
	}
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}
	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get => m; set => m = value; }
		public Mesh sharedMesh { get => m; set => m = value; }
	}
	public static class Gizmos { public static Color color; public static void DrawLine(Vector3 a, Vector3 b) { } }
	public class Animator : Component { }
	public class ParticleSystem : Component { public void Play() { } }
	public static class Handheld
	{
		public static void PlayFullScreenMovie(string file, Color bg = default, FullScreenMovieControlMode mode = 0) => Host.Log("[movie] " + file);
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { public Color color = Color.white; }
}
