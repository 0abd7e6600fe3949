// A plain stand-in for Unity's devices and services, not the engine: cameras map the screen but
// render nothing, the speaker prints the clip's name, input is what the start was told, the phone
// is Android, and PlayerPrefs is a plain key=value file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Camera : Component {
		public float orthographicSize = 1f, pixelWidth = 1280f, pixelHeight = 720f;

		/// <summary>Orthographic: the screen's height spans twice orthographicSize about the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position){
			float unit = 2f * orthographicSize / pixelHeight;
			return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
		}
	}

	public class LineRenderer : Component {
		public bool enabled = true;
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position){ positions[index] = position; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip){ Console.WriteLine("sound " + clip.name); }
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { Android }

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool mouseUp;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>A key that the start presses is down for one frame: the frame it went down in.</summary>
		public static bool GetKeyDown(KeyCode key){ return keys.Contains(key); }
		public static bool GetMouseButtonUp(int button){ return mouseUp; }
	}

	public static class Application {
		internal static bool quit;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void Quit(){ quit = true; }
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	/// <summary>Each SetInt is written to the file at once, so Save has nothing left to write.</summary>
	public static class PlayerPrefs {
		internal static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read(){
			return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
		public static bool HasKey(string key){ return Read().ContainsKey(key); }
		public static int GetInt(string key){ return Read()[key]; }
		public static void SetInt(string key, int value){
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
		public static void Save(){ }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float min, float max){ return min + (float)random.NextDouble() * (max - min); }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header){ }
	}

	public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName){ Console.WriteLine("load scene " + sceneName); }
	}
}

namespace UnityEngine.UI { }
