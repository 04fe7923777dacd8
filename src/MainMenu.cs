using UnityEngine;

/// <summary>
/// Main menu input state; the store blocks input while its panels move.
/// </summary>
public class MainMenu : MonoBehaviour {

	public bool ignoreInput;

	public void SetIgnoreInput (bool ignore) {
		ignoreInput = ignore;
	}
}
