using UnityEngine;

// The start: does the host's part as Unity would (loads the scenes, runs frames, feeds touches)
// and prints the log.
static class Program {

	static void Main () {
		ShopExample ();

		LevelExample ();
	}

	// The main menu: one shop item bought with coins.
	static void ShopExample () {
	}

	// A level: the begin button after 5 s, the begin press, the joystick held at a diagonal.
	static void LevelExample () {
	}
}
