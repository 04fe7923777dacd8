using UnityEngine;
using System.Collections;

public class testCameraScript : MonoBehaviour {

	public CameraPathAnimator animator;
	public bool startCameraBtn;
	// Use this for initialization
	void Start () {
		
		StartCoroutine(startCamera());
	}

	IEnumerator startCamera()
	{

		// Waits one second, then checks every 0.1 s until startCameraBtn is set from the inspector
		// or another script, then plays the path.
		yield return new WaitForSeconds (1f);
		while(!startCameraBtn)
		{
			
			yield return new WaitForSeconds (0.1f);
		}
		animator.Play ();
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Not called from the shown code; its name fits a method reached by reflection, such as an
	/// event on the camera path.
	/// </summary>
	void TestEvent()
	{
		Debug.LogError ("Test Event");
	}

}
