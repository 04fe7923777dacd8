using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Level HUD timer: startTimer counts timeLeft down from levelTime, one second a step.
/// </summary>
public class HudScript : MonoBehaviour {

	public float levelTime = 60;
	public float timeLeft;
	public Text timerText;

	public IEnumerator startTimer () {
		timeLeft = levelTime;
		ShowTime ();
		while (timeLeft > 0) {
			yield return new WaitForSeconds (1);
			timeLeft -= 1;
			if (timeLeft < 0)
				timeLeft = 0;
			ShowTime ();
		}
	}

	void ShowTime () {
		if (timerText == null)
			return;
		int seconds = (int)timeLeft;
		timerText.text = (seconds / 60) + ":" + (seconds % 60).ToString ("00");
	}
}
