using UnityEngine;

/// <summary>
/// Flamethrower or water gun nozzle: throwFire, called every frame while firing, keeps the
/// effect on; it goes off holdTime after the last call.
/// </summary>
public class Firethrow : MonoBehaviour {

	public GameObject effect;
	public float holdTime = 0.2f;
	public bool isThrowing;
	public int throwCount;

	float timeLeft;

	public void throwFire () {
		throwCount++;
		timeLeft = holdTime;
		isThrowing = true;
		if (effect != null)
			effect.SetActive (true);
	}

	void Update () {
		if (!isThrowing)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			isThrowing = false;
			if (effect != null)
				effect.SetActive (false);
		}
	}
}
