// Stand-in for the Unity engine's static services: Time, Debug, Application, PlayerPrefs (in
// memory), Resources (blank placeholders for the missing art) and Physics (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Write (message == null ? "Null" : message.ToString ()); }
		public static void LogError (object message) { Host.Write ("Error: " + message); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static int GetInt (string key, int defaultValue = 0) { return Get (key, defaultValue); }
		public static float GetFloat (string key, float defaultValue = 0f) { return Get (key, defaultValue); }

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	// Every path stands for missing art: a blank placeholder of the asked type named after the path,
	// the same object for the same path (a GameObject when no type is asked).
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load<GameObject> (path); }

		public static T Load<T> (string path) where T : Object
		{
			string key = typeof (T).Name + ":" + path;
			Object asset;
			if (!loaded.TryGetValue (key, out asset)) {
				asset = typeof (T) == typeof (GameObject) ? Host.Prefab (path) : (Object)Activator.CreateInstance (typeof (T));
				asset.name = path;
				loaded[key] = asset;
			}
			return (T)asset;
		}
	}

	public static class Physics
	{
		internal static readonly List<KeyValuePair<Collider, Collider>> ignored = new List<KeyValuePair<Collider, Collider>> ();

		public static void IgnoreCollision (Collider collider1, Collider collider2)
		{
			ignored.Add (new KeyValuePair<Collider, Collider> (collider1, collider2));
		}

		public static bool GetIgnoreCollision (Collider collider1, Collider collider2)
		{
			return ignored.Exists (p => p.Key == collider1 && p.Value == collider2 || p.Key == collider2 && p.Value == collider1);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour { }
}

namespace UnityEngine.Analytics
{
}

namespace UnityStandardAssets.ImageEffects
{
	// The image effect: a plain stand-in, nothing is rendered.
	public class BloomAndFlares : UnityEngine.MonoBehaviour { }
}
