using UnityEngine;

/// <summary>
/// The level camera, and the switch to the first-person view for the victory.
/// </summary>
public class CameraSwitch : MonoBehaviour {

	public GameObject cam;
	public GameObject firstPersonCam;
	public bool isFirstPerson;

	public void SwitchTo1stPersonView () {
		isFirstPerson = true;
		if (firstPersonCam != null)
			firstPersonCam.SetActive (true);
	}
}
