/*
 * Moves currentColor from its value at StartFade toward targetColor over the given seconds, one
 * Update at a time, and sets it at once when the duration is zero or negative. Nothing here draws
 * it; other code reads currentColor.
 */
using UnityEngine;

/// <summary>
/// Full-screen overlay colour faded to a target colour over a given time.
/// </summary>
public class CameraFade : MonoBehaviour {

	public Color currentColor;
	public Color targetColor;
	public bool isFading;

	Color startColor;
	float fadeTime;
	float elapsed;

	public void StartFade (Color target, float seconds) {
		startColor = currentColor;
		targetColor = target;
		fadeTime = seconds;
		elapsed = 0;
		isFading = seconds > 0;
		if (!isFading)
			currentColor = target;
	}

	void Update () {
		if (!isFading)
			return;
		elapsed += Time.deltaTime;
		if (elapsed >= fadeTime) {
			currentColor = targetColor;
			isFading = false;
			return;
		}
		// t runs from 0 to 1; 0.5 s into a 2 s fade gives t = 0.25.
		float t = elapsed / fadeTime;
		Color c = currentColor;
		c.r = Mathf.Lerp (startColor.r, targetColor.r, t);
		c.g = Mathf.Lerp (startColor.g, targetColor.g, t);
		c.b = Mathf.Lerp (startColor.b, targetColor.b, t);
		c.a = Mathf.Lerp (startColor.a, targetColor.a, t);
		currentColor = c;
	}
}
