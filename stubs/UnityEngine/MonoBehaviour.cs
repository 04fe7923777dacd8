// Stand-in for the Unity engine (MonoBehaviour): messages found by name whatever their access,
// Invoke and coroutines with Unity's timing.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;

		internal bool isActiveAndEnabled { get { return isEnabled && !destroyed && owner.activeInHierarchy; } }

		internal override void OnEnabledChanged ()
		{
			if (!awoken || !owner.activeInHierarchy) return;
			if (isEnabled) CallEnable ();
			else CallDisable ();
		}

		// Awake once, then OnEnable if enabled, when the object becomes active.
		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Host.Call (this, "Awake");
			}
			if (isEnabled && owner.activeInHierarchy) CallEnable ();
		}

		internal void CallEnable ()
		{
			if (enableCalled) return;
			enableCalled = true;
			Host.Call (this, "OnEnable");
		}

		internal void CallDisable ()
		{
			if (!enableCalled) return;
			enableCalled = false;
			Host.Call (this, "OnDisable");
		}

		public static void print (object message) { Debug.Log (message); }

		// Fires after time seconds even if the object is deactivated or the component disabled
		// meanwhile; only Destroy stops it.
		public void Invoke (string methodName, float time)
		{
			Host.AddInvoke (this, methodName, time);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine (methodName, null);
		}

		// By name the method takes 0 or 1 parameter (a surplus value is ignored); a method that is
		// not a coroutine is simply called.
		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo method = Host.FindMethod (GetType (), methodName);
			if (method == null) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object result = Host.Call (this, method, value);
			IEnumerator routine = result as IEnumerator;
			return routine != null ? Host.StartCoroutine (this, routine, methodName) : null;
		}

		public void StopCoroutine (string methodName)
		{
			Host.StopCoroutines (this, methodName);
		}
	}
}
