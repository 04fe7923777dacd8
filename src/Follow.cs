using UnityEngine;

/// <summary>
/// Camera follow: keeps the object at target + offset each LateUpdate while enabled.
/// State is pushed by the player (ENABLED while moving, DISABLED when his stick is idle).
/// </summary>
public class Follow : MonoBehaviour {

	public enum ObjecState { ENABLED, DISABLED }

	public ObjecState State;
	public Transform target;
	public Vector3 offset;

	void LateUpdate () {
		if (target != null)
			transform.position = target.position + offset;
	}
}
