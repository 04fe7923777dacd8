// Stand-in for the Unity engine (GameObject): components, activation with Unity's message order,
// lookups by name and tag, SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		readonly Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool register)
		{
			this.name = name;
			ownTransform = new Transform ();
			ownTransform.owner = this;
			components.Add (ownTransform);
			if (register) Host.Register (this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy {
			get {
				// A destroyed object reads here as simply inactive, while Unity throws a
				// MissingReferenceException when a destroyed GameObject is used.
				if (destroyed || isAsset || !activeSelfValue) return false;
				Transform parent = ownTransform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (activeSelfValue == value) return;
			if (value) {
				activeSelfValue = true;
				if (activeInHierarchy) Activate ();
			} else {
				bool wasActive = activeInHierarchy;
				activeSelfValue = false;
				if (wasActive) Deactivate ();
			}
		}

		// Awake then OnEnable for each script of this object and its active children.
		internal void Activate ()
		{
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed) b.Wake ();
			}
			foreach (Transform child in ownTransform.children.ToArray ())
				if (child.gameObject.activeSelf && activeInHierarchy) child.gameObject.Activate ();
		}

		internal void Deactivate ()
		{
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				b.CallDisable ();
				Host.StopCoroutines (b, null);
			}
			foreach (Transform child in ownTransform.children.ToArray ())
				if (child.gameObject.activeSelf) child.gameObject.Deactivate ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (need.m_Type0) == null) AddComponent (need.m_Type0);
			Component c = (Component)Activator.CreateInstance (type);
			c.owner = this;
			FillSerializedDefaults (c);
			components.Add (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Wake ();
			return c;
		}

		// Unity's serializer leaves public (or [SerializeField]) arrays, lists and strings empty, not null.
		static void FillSerializedDefaults (Component c)
		{
			for (Type t = c.GetType (); t != typeof (MonoBehaviour) && t != typeof (Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsPublic && !f.IsDefined (typeof (SerializeField), false)) continue;
					if (f.IsInitOnly || f.GetValue (c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof (string)) f.SetValue (c, "");
					else if (ft.IsArray) f.SetValue (c, Array.CreateInstance (ft.GetElementType (), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition () == typeof (List<>)) f.SetValue (c, Activator.CreateInstance (ft));
				}
			}
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T> () where T : class
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add (c as T);
			return found.ToArray ();
		}

		// The object itself, then its active children, depth first; disabled components count.
		public T GetComponentInChildren<T> () where T : class
		{
			T own = GetComponent<T> ();
			if (own != null) return own;
			foreach (Transform child in ownTransform.children) {
				if (!child.gameObject.activeSelf) continue;
				T found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// Compares the whole name only, so a name containing '/' is not read as a path down the
		/// hierarchy, as Unity's Find reads it.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.SceneObjects ())
				if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, and null through
		/// FindGameObjectWithTag, unlike Unity, which throws for a tag missing from the tag
		/// manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Host.SceneObjects ())
				if (go.activeInHierarchy && go.tag == tag) found.Add (go);
			return found.ToArray ();
		}

		// Reaches an active object only, its disabled scripts too, as Unity documents.
		public void SendMessage (string methodName)
		{
			SendMessage (methodName, null);
		}

		public void SendMessage (string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo method = Host.FindMethod (b.GetType (), methodName);
				if (method == null) continue;
				received = true;
				IEnumerator routine = Host.Call (b, method, value) as IEnumerator;
				if (routine != null) Host.StartCoroutine (b, routine, null);
			}
			if (!received) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}
}
