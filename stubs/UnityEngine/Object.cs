// Stand-in for the Unity engine (UnityEngine.Object, Component, Behaviour): a plain .NET version of the
// members the game's scripts use, with Unity's behaviour. No rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object, like an unset one, compares equal to null and is false as a bool.
		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull (o); }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static Object Instantiate (Object original)
		{
			return Cloner.Clone (original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone (original, position, rotation);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Cloner.Clone (original, null, null);
		}

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		// Destruction is deferred, as in Unity: to the end of the frame, or t seconds later.
		public static void Destroy (Object obj, float t)
		{
			if (obj) Host.ScheduleDestroy (obj, t);
		}

		/// <summary>
		/// The body is empty here, so nothing marks the object. In Unity the object would survive
		/// the next scene load.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }

		public static T FindObjectOfType<T> () where T : Object
		{
			T[] all = FindObjectsOfType<T> ();
			return all.Length > 0 ? all[0] : null;
		}

		// Components on active objects, enabled or not.
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Host.SceneObjects ()) {
				if (!go.activeInHierarchy) continue;
				if (go is T) found.Add (go as T);
				foreach (Component c in go.components)
					if (c is T) found.Add (c as T);
			}
			return found.ToArray ();
		}

		/// <summary>
		/// Equals is plain reference equality in this stub, so a destroyed object is not
		/// Equals(null) even though == says it is. Unity's Equals applies the same null rule as ==.
		/// </summary>
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public bool CompareTag (string tag) { return owner.tag == tag; }
		public T GetComponent<T> () where T : class { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public T[] GetComponents<T> () where T : class { return owner.GetComponents<T> (); }
		public void SendMessage (string methodName, object value = null) { owner.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				OnEnabledChanged ();
			}
		}

		internal virtual void OnEnabledChanged () { }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute (float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public sealed class Coroutine
	{
		internal Coroutine () { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// Instantiate: clones an object's hierarchy with its components, copying field values and
	// pointing references into the cloned hierarchy at the clone.
	static class Cloner
	{
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof (Object), typeof (Component), typeof (Behaviour), typeof (MonoBehaviour) };

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			if (original is Component) source = ((Component)original).gameObject;
			if (source == null) {
				Object copy = (Object)Activator.CreateInstance (original.GetType ());
				CopyFields (original, copy, new Dictionary<Object, Object> ());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject root = CloneTree (source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			Host.Register (root);
			if (root.activeInHierarchy) root.Activate ();
			return map[original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject (source.name, false);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelfValue = source.activeSelf;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			if (parent != null) clone.transform.AttachTo (parent);
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance (c.GetType ());
				copy.owner = clone;
				clone.components.Add (copy);
				if (c is Behaviour) ((Behaviour)copy).isEnabled = ((Behaviour)c).isEnabled;
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray ())
				CloneTree (child.gameObject, clone.transform, map);
			return clone;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != null && !engineBases.Contains (t); t = t.BaseType) {
				// Every instance field that is not readonly is copied, including private and
				// non-serialised ones. A referenced plain class instance or dictionary ends up
				// shared between the original and the copy. Unity's Instantiate copies only
				// serialised fields, leaves the rest at their initial values, and deep-copies
				// serialisable class fields.
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals (o, null)) {
				Object mapped;
				return map.TryGetValue (o, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) copy.SetValue (Remap (copy.GetValue (i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (Remap (item, map));
				return copy;
			}
			return value;
		}
	}
}
