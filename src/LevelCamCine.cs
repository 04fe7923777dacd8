using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a one-off camera cutscene when the player enters a levelCamCine trigger. Controls are
/// disabled, and after 0.7 s the Follow script is turned off and the camera glides to the target
/// over 4 s. Three seconds later, it glides to camReset while its yaw eases toward 90. Follow and
/// the player's controls come back only after the yaw settles.
/// </summary>
public class LevelCamCine : MonoBehaviour {
    public GameObject camTarget;
    public GameObject cam;
    public GameObject camReset;
    public GameObject showCannibals;

    private bool lerpCoBool = true;
    private bool lockBool = true;

    private Controller3DExample playerController;

    // Use this for initialization
    void Start () {
        playerController = GetComponent<Controller3DExample>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "levelCamCine")
		{
			// Disabling the trigger's collider stops the cutscene from starting again.
			col.gameObject.GetComponent<Collider>().enabled = false;
			StartCine ();
		}
	}

	public void StartCine ()
	{
		playerController.DisableControls();
		// The target is replaced with showCannibals, so any value assigned in the inspector is not
		// used.
		camTarget = showCannibals;
		Invoke ("ShowPlayer", 0.5f);
	}

	public void ShowPlayer ()
	{
		// Together with the 0.5 s before ShowPlayer, the camera starts moving 0.7 s after the
		// trigger.
		Invoke ("Delay", 0.2f);
	}

	private void Delay ()
	{
		cam.GetComponent<Follow>().enabled = false;
		ShowTarget ();
	}

	public void ShowTarget ()
	{
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camTarget.transform.position, "time", 4));
		StartCoroutine (TargetAround());
	
	}

	public IEnumerator TargetAround()
	{
		yield return new WaitForSeconds (2f);

		// The two waits add up to 3 s, so the reset glide begins before the 4 s move to the target
		// has finished.
		yield return new WaitForSeconds (1f);
		CamReset ();
	}

	public void CamReset ()
	{
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camReset.transform.position, "time", 4));
		StartCoroutine (RotateCamToBack ());
		
	}

	private IEnumerator RotateCamToBack ()
	{
		while (lerpCoBool) {
					Vector3 rot = cam.transform.eulerAngles;
					rot = new Vector3 (rot.x, Mathf.LerpAngle (rot.y, 90, Time.deltaTime), rot.z);
					cam.transform.eulerAngles = rot;
					// The loop ends once yaw lands between 88 and 91. From 0 with a 0.016 delta,
					// the first step reaches 1.44.
					if(cam.transform.eulerAngles.y >= 88)
					{
						if(cam.transform.eulerAngles.y <= 91)
						{
							lerpCoBool = false;
						}
					}
					yield return new WaitForEndOfFrame();
				}
        cam.GetComponent<Follow>().enabled = true;
        playerController.EnableControls();
    }
}
