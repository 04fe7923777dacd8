// Stand-in for the LeanTween plug-in: value, moveLocalX/Y, move and rotateY tweens that a hidden
// runner object advances every frame, with ping-pong and clamp loops and the eases the game uses.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType {
	linear,
	easeInBack,
	easeSpring
}

public class LTDescr {

	internal GameObject target;
	internal float time;
	internal float passed;
	internal Action<float> apply;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal bool pingPong, clamp, useEstimatedTime, done;

	internal LTDescr () {
	}

	public LTDescr setLoopPingPong () {
		pingPong = true;
		clamp = false;
		return this;
	}

	public LTDescr setLoopClamp () {
		clamp = true;
		pingPong = false;
		return this;
	}

	public LTDescr setEase (LeanTweenType type) {
		ease = type;
		return this;
	}

	// Nothing in the game changes Time.timeScale, so game time and real time are the same here.
	public LTDescr setUseEstimatedTime (bool use) {
		useEstimatedTime = use;
		return this;
	}

	// Moves the tween on by dt; it is over when its object is gone or a non-looping run has ended.
	internal void Step (float dt) {
		if (target == null) {
			done = true;
			return;
		}
		passed += dt;
		if (time <= 0f) {
			apply (1f);
			done = !pingPong && !clamp;
		} else if (pingPong) {
			passed %= 2f * time;
			float ratio = passed <= time ? passed / time : 2f - passed / time;
			apply (Ease (ratio));
		} else if (clamp) {
			passed %= time;
			apply (Ease (passed / time));
		} else if (passed >= time - 0.0001f) {
			// Frame times summed in float may fall a hair short of the duration.
			apply (1f);
			done = true;
		} else {
			apply (Ease (passed / time));
		}
	}

	float Ease (float t) {
		switch (ease) {
		case LeanTweenType.easeInBack:
			return t * t * (2.70158f * t - 1.70158f);
		case LeanTweenType.easeSpring:
			return (float)((Math.Sin (t * Math.PI * (0.2 + 2.5 * t * t * t)) * Math.Pow (1 - t, 2.2) + t) * (1 + 1.2 * (1 - t)));
		default:
			return t;
		}
	}
}

public static class LeanTween {

	class Runner : MonoBehaviour {
		void Update () {
			LeanTween.Advance (Time.deltaTime);
		}
	}

	static List<LTDescr> tweens = new List<LTDescr> ();
	static GameObject runner;

	public static LTDescr value (GameObject gameObject, Action<Color> onUpdate, Color from, Color to, float time) {
		return Add (gameObject, time, r => onUpdate (new Color (Lerp (from.r, to.r, r), Lerp (from.g, to.g, r), Lerp (from.b, to.b, r), Lerp (from.a, to.a, r))));
	}

	public static LTDescr moveLocalX (GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		float from = t.localPosition.x;
		return Add (gameObject, time, r => {
			Vector3 p = t.localPosition;
			p.x = Lerp (from, to, r);
			t.localPosition = p;
		});
	}

	public static LTDescr moveLocalY (GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		float from = t.localPosition.y;
		return Add (gameObject, time, r => {
			Vector3 p = t.localPosition;
			p.y = Lerp (from, to, r);
			t.localPosition = p;
		});
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time) {
		Transform t = gameObject.transform;
		Vector3 from = t.position;
		return Add (gameObject, time, r => {
			t.position = r == 1f ? to : from + (to - from) * r;
		});
	}

	// Turns the world y angle the short way round.
	public static LTDescr rotateY (GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		float from = t.eulerAngles.y;
		float turn = ((to - from) % 360f + 540f) % 360f - 180f;
		return Add (gameObject, time, r => {
			Vector3 e = t.eulerAngles;
			e.y = r == 1f ? to : from + turn * r;
			t.eulerAngles = e;
		});
	}

	// As in LeanTween: whether a tween on the object is still running.
	public static bool isTweening (GameObject gameObject) {
		return tweens.Exists (tween => !tween.done && tween.target == gameObject);
	}

	static float Lerp (float from, float to, float r) {
		return r == 1f ? to : from + (to - from) * r;
	}

	static LTDescr Add (GameObject target, float time, Action<float> apply) {
		LTDescr tween = new LTDescr ();
		tween.target = target;
		tween.time = time;
		tween.apply = apply;
		tweens.Add (tween);
		if (runner == null) {
			runner = new GameObject ("~LeanTweenRunner");
			UnityEngine.Object.DontDestroyOnLoad (runner);
			runner.AddComponent<Runner> ();
		}
		return tween;
	}

	// In the order created, so a later tween on the same property wins within a frame.
	static void Advance (float dt) {
		int count = tweens.Count;
		for (int i = 0; i < count && i < tweens.Count; i++) {
			tweens [i].Step (dt);
		}
		tweens.RemoveAll (tween => tween.done);
	}

	internal static void ResetState () {
		tweens.Clear ();
		runner = null;
	}
}
