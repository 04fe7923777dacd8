/*
 * Turns a camera's yaw toward a set angle, one frame at a time, once an enemyColider-tagged object
 * enters this trigger. The trigger's own collider is then disabled, so the turn starts only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
	public GameObject CAM;
	public float angle;
	public Collider colider;
	
	void Start ()
	{
		
	}

	void Update ()
	{
		
	}

	private bool lerpCoBool = true;
	private bool lockBool = true;

	public IEnumerator RotateCamera (float angle)
	{
		yield return new WaitForEndOfFrame();
		if(lockBool)
		{
			while (lerpCoBool) {
				Vector3 rot = CAM.transform.eulerAngles;
				// Time.deltaTime is the lerp fraction, so the turn eases out. For example, from 0
				// toward 90 with a delta of 0.02 the first step reaches 1.8.
				rot = new Vector3 (rot.x, Mathf.LerpAngle (rot.y, angle, Time.deltaTime), rot.z);
				CAM.transform.eulerAngles = rot;
				if(CAM.transform.eulerAngles.y >= angle - 1)
				{
					if(CAM.transform.eulerAngles.y <= angle + 1)
					{
						lerpCoBool = false;
					}
				}
				yield return new WaitForEndOfFrame();
			}
			// Resetting the flag after the loop lets a later call turn the camera again.
			lerpCoBool = true;
		}
	}

	void OnTriggerEnter (Collider coll)
	{
		if(coll.gameObject.tag == "enemyColider")
		{
			StartCoroutine (RotateCamera (angle));
			colider.enabled = false;
		}
	}
}
