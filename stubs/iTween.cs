// Stand-in for the iTween plug-in: Hash and MoveTo (keys "position" and "time", easeOutExpo) moving
// objects in world space, advanced every frame by a hidden runner object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween {

	class Move {
		public GameObject target;
		public Vector3 from, to;
		public float time, passed;
	}

	class Runner : MonoBehaviour {
		void Update () {
			iTween.Advance (Time.deltaTime);
		}
	}

	static List<Move> moves = new List<Move> ();
	static GameObject runner;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table [args [i]] = args [i + 1];
		}
		return table;
	}

	// A new MoveTo on an object replaces the one running on it.
	public static void MoveTo (GameObject target, Hashtable args) {
		moves.RemoveAll (m => ReferenceEquals (m.target, target));
		Move move = new Move ();
		move.target = target;
		move.from = target.transform.position;
		move.to = (Vector3)args ["position"];
		move.time = Convert.ToSingle (args ["time"]);
		moves.Add (move);
		if (runner == null) {
			runner = new GameObject ("~iTweenRunner");
			UnityEngine.Object.DontDestroyOnLoad (runner);
			runner.AddComponent<Runner> ();
		}
	}

	static void Advance (float dt) {
		foreach (Move move in moves) {
			if (move.target == null) {
				continue;
			}
			move.passed += dt;
			if (move.passed >= move.time - 0.0001f) {
				// Frame times summed in float may fall a hair short of the duration.
				move.target.transform.position = move.to;
			} else {
				float r = 1f - (float)Math.Pow (2, -10 * move.passed / move.time);
				move.target.transform.position = move.from + (move.to - move.from) * r;
			}
		}
		moves.RemoveAll (move => move.target == null || move.passed >= move.time - 0.0001f);
	}

	internal static void ResetState () {
		moves.Clear ();
		runner = null;
	}
}
