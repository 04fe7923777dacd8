using UnityEngine;

/// <summary>
/// Scrolls this object left by speed units each frame, so its rate depends on frame rate.
/// </summary>
public class CloudParallex : MonoBehaviour
{
	public GameObject limit;
	public GameObject reset;
	private float distance = 999f;
	public float speed = 1;
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		StartParallex ();
	}

	public void StartParallex ()
	{
		transform.Translate (Vector3.left * speed);
		// Wraps from -550 to 550 local x so the cloud comes back in from the other side.
		if (this.transform.localPosition.x < -550) {
			Vector3 pos = this.transform.localPosition;
			pos.x = 550;
			this.transform.localPosition = pos;
		}
	}
}
