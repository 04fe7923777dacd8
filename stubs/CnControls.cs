// Stand-in for the CN Controls plug-in (namespace CnControls): GetAxis returns what the touch
// joysticks report, which the host's touch screen sets through SetAxis.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls {

	public static class CnInputManager {

		static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name) {
			float value;
			return axes.TryGetValue (name, out value) ? value : 0f;
		}

		public static void SetAxis (string name, float value) {
			axes [name] = value;
		}

		internal static void ResetState () {
			axes.Clear ();
		}
	}

	public class SimpleJoystick : MonoBehaviour {
	}
}
