using UnityEngine;

/// <summary>
/// The player's gun trigger: fires the Canon from the muzzle at most once per fireInterval
/// while fireBullets is called, the first shot held back by Delay.
/// </summary>
public class FireController : MonoBehaviour {

	public Canon canon;
	public Transform muzzle;
	public float fireInterval = 0.2f;
	public float firstShotDelay = 0.1f;

	// Time left before the next shot; it runs down only while firing.
	float waitTime;

	// Called once at each firing press.
	public void Delay () {
		waitTime = firstShotDelay;
	}

	// Called every frame while firing.
	public void fireBullets () {
		waitTime -= Time.deltaTime;
		if (waitTime > 0)
			return;
		waitTime += fireInterval;
		if (waitTime < 0)
			waitTime = 0;
		if (canon != null)
			canon.setFire (muzzle != null ? muzzle : transform);
	}
}
