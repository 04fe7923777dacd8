using UnityEngine;

/// <summary>
/// Slides its object between the local positions in positions (0 = shown, 1 = hidden).
/// The move runs in Update, so it waits while the object is inactive.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour {

	public Vector3[] positions;
	public float outTime = 0.5f;

	bool moving;
	Vector3 fromPosition, toPosition;
	float moveTime, elapsed;
	System.Action moveComplete;

	/// <summary>
	/// Moves to positions[index] over time seconds (0 or less: at once), then calls onComplete.
	/// A new call replaces the running move and its callback. The flag is unused (callers pass false).
	/// </summary>
	public void MoveToPostion (int index, bool flag, float time, System.Action onComplete = null) {
		moving = false;
		moveComplete = null;
		if (time <= 0) {
			transform.localPosition = positions [index];
			if (onComplete != null) {
				onComplete ();
			}
			return;
		}
		fromPosition = transform.localPosition;
		toPosition = positions [index];
		moveTime = time;
		elapsed = 0;
		moveComplete = onComplete;
		moving = true;
	}

	public void OutAnimation () {
		MoveToPostion (1, false, outTime);
	}

	void Update () {
		if (!moving) {
			return;
		}
		elapsed += Time.deltaTime;
		// The small margin absorbs the rounding of summed frame times.
		if (elapsed >= moveTime - 0.0001f) {
			transform.localPosition = toPosition;
			moving = false;
			System.Action done = moveComplete;
			moveComplete = null;
			if (done != null) {
				done ();
			}
			return;
		}
		float t = elapsed / moveTime;
		t = t * (2f - t);	// ease out
		transform.localPosition = fromPosition + (toPosition - fromPosition) * t;
	}
}
