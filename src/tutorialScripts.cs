using UnityEngine;

/// <summary>
/// On the object named "Tutorial": the black overlay of the tutorials and the tutorial steps
/// other scripts read.
/// </summary>
public class tutorialScripts : MonoBehaviour {

	public GameObject blackScreen;

	// Level-2 pipe climb: 1 = up or rest only, 2 = down or rest only.
	public static int climbStep;
	// While true, descending in step 2 is blocked.
	public static bool isLion;
	// Fight tutorial: hits count again once the combo step is on.
	public static bool comboTutorial;
}
