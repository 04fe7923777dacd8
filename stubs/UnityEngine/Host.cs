// Stand-in for the Unity engine's player loop: the host's part steps frames (Start, Update,
// coroutines and Invoke, navigation and animators, LateUpdate, end of frame, deferred destroys),
// runs a number of seconds, and resets everything between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		const double Epsilon = 1e-4;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public bool done, atEndOfFrame;
			public int resumeFrame;
			public double resumeTime;
		}

		class Delayed
		{
			public Object target;
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Delayed> invokes = new List<Delayed> ();
		static readonly List<Delayed> destroys = new List<Delayed> ();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo> ();
		static double now;
		static int frame;
		static bool inStep, atEndOfFrame;

		// Every line written by Debug.Log, LogError and print since the last Reset.
		public static readonly List<string> Log = new List<string> ();

		public static void Run (float seconds, float deltaTime = 1f / 60f)
		{
			int frames = (int)Math.Round (seconds / deltaTime);
			for (int i = 0; i < frames; i++) Step (deltaTime);
		}

		public static void Step (float deltaTime = 1f / 60f)
		{
			frame++;
			now += deltaTime;
			Time.deltaTime = deltaTime;
			Time.time = (float)now;
			inStep = true;
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				IEnumerator routine = Call (b, "Start") as IEnumerator;
				if (routine != null) StartCoroutine (b, routine, null);
			}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.isActiveAndEnabled) Call (b, "Update");
			ResumeRoutines (false);
			foreach (Delayed d in invokes.ToArray ()) {
				if (d.owner.destroyed) invokes.Remove (d);
				else if (now + Epsilon >= d.due) {
					invokes.Remove (d);
					Call (d.owner, d.method);
				}
			}
			foreach (GameObject go in SceneObjects ()) {
				if (!go.activeInHierarchy) continue;
				NavMeshAgent agent = go.GetComponent<NavMeshAgent> ();
				if (agent != null && agent.enabled) agent.Move (deltaTime);
				Animator animator = go.GetComponent<Animator> ();
				if (animator != null && animator.enabled)
					foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ())
						if (b.isActiveAndEnabled) Call (b, "OnAnimatorMove");
			}
			foreach (MonoBehaviour b in Behaviours ())
				if (b.started && b.isActiveAndEnabled) Call (b, "LateUpdate");
			atEndOfFrame = true;
			ResumeRoutines (true);
			atEndOfFrame = false;
			foreach (Delayed d in destroys.ToArray ()) {
				if (now + Epsilon < d.due) continue;
				destroys.Remove (d);
				DestroyNow (d.target);
			}
			inStep = false;
		}

		// Drops every object (their OnDisable and OnDestroy run), PlayerPrefs, pending invokes and
		// coroutines, the clock, the log and the plug-in and service stand-ins' state.
		public static void Reset ()
		{
			foreach (GameObject go in SceneObjects ())
				if (go.transform.parent == null) DestroyNow (go);
			objects.Clear ();
			routines.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			PlayerPrefs.values.Clear ();
			Resources.loaded.Clear ();
			Physics.ignored.Clear ();
			Random.generator = new System.Random (0);
			now = 0;
			frame = 0;
			Time.deltaTime = 0;
			Time.time = 0;
			Log.Clear ();
			LeanTween.ResetState ();
			iTween.ResetState ();
			CnControls.CnInputManager.ResetState ();
			ObjectPool.ResetState ();
			Prime31.GoogleIAB.ResetState ();
			GameServer.ResetState ();
		}

		// An object outside the scene, as a prefab asset is: its scripts do not run, and
		// Instantiate makes scene objects from it.
		public static GameObject Prefab (string name)
		{
			GameObject asset = new GameObject (name, false);
			asset.isAsset = true;
			return asset;
		}

		internal static void Write (string line)
		{
			Console.WriteLine (line);
			Log.Add (line);
		}

		internal static void Register (GameObject go)
		{
			objects.Add (go);
			foreach (Transform child in go.transform.children) Register (child.gameObject);
		}

		internal static GameObject[] SceneObjects ()
		{
			objects.RemoveAll (go => go.destroyed);
			return objects.ToArray ();
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour> ();
			foreach (GameObject go in SceneObjects ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) all.Add ((MonoBehaviour)c);
			return all;
		}

		internal static MethodInfo FindMethod (Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string> (type, name);
			MethodInfo found;
			if (methods.TryGetValue (key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1 && !m.IsGenericMethod) {
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		internal static object Call (MonoBehaviour b, string name)
		{
			MethodInfo method = FindMethod (b.GetType (), name);
			return method == null ? null : Call (b, method, null);
		}

		// A script's exception is logged and the frame goes on, as in Unity.
		internal static object Call (MonoBehaviour b, MethodInfo method, object value)
		{
			try {
				return method.Invoke (b, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				LogException (e.InnerException);
				return null;
			}
		}

		static void LogException (Exception e)
		{
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf ('\n');
			Write ("Exception: " + e.GetType ().Name + ": " + e.Message + " " + (end < 0 ? trace : trace.Substring (0, end)).Trim ());
		}

		internal static void AddInvoke (MonoBehaviour b, string method, float time)
		{
			invokes.Add (new Delayed { owner = b, method = method, due = now + time });
		}

		internal static void ScheduleDestroy (Object target, float t)
		{
			destroys.Add (new Delayed { target = target, due = now + t });
		}

		// Runs the body at once up to its first yield.
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add (r);
			Resume (r);
			return new Coroutine ();
		}

		internal static void StopCoroutines (MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && (name == null || r.name == name)) r.done = true;
		}

		static void ResumeRoutines (bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray ()) {
				if (r.done || r.atEndOfFrame != endOfFrame || r.resumeFrame > frame || now + Epsilon < r.resumeTime) continue;
				Resume (r);
			}
			routines.RemoveAll (r => r.done);
		}

		static void Resume (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				LogException (e);
				more = false;
			}
			if (!more || r.owner.destroyed) {
				r.done = true;
				return;
			}
			// Any yielded value other than WaitForSeconds or WaitForEndOfFrame, a Coroutine from
			// StartCoroutine included, resumes the routine on the next frame, while Unity holds a
			// routine that yields a Coroutine until that coroutine has finished.
			object wait = r.body.Current;
			r.atEndOfFrame = wait is WaitForEndOfFrame;
			r.resumeFrame = r.atEndOfFrame && inStep && !atEndOfFrame ? frame : frame + 1;
			r.resumeTime = wait is WaitForSeconds ? now + ((WaitForSeconds)wait).seconds : 0;
		}

		static void DestroyNow (Object target)
		{
			if (target.destroyed) return;
			GameObject go = target as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) go.Deactivate ();
				foreach (Transform child in go.transform.children.ToArray ()) DestroyNow (child.gameObject);
				foreach (Component c in go.components.ToArray ()) DestroyNow (c);
				go.transform.AttachTo (null);
				go.destroyed = true;
				return;
			}
			MonoBehaviour b = target as MonoBehaviour;
			if (b != null) {
				if (b.owner.activeInHierarchy) b.CallDisable ();
				StopCoroutines (b, null);
				if (b.awoken) Call (b, "OnDestroy");
			}
			target.destroyed = true;
		}
	}
}
