/*
 * Remembers the last living enemy to enter the trigger and kills it on request by dealing its full
 * remaining health. The slot clears when that same enemy leaves, or after a kill.
 */
using UnityEngine;

/// <summary>
/// Trigger in front of the player: remembers the enemy within strangle range.
/// </summary>
public class KillEnemyRange : MonoBehaviour {

	public const int STRANGLED = 3;

	public GameObject EnemyInKillRange;

	void OnTriggerEnter (Collider other) {
		if (!other.CompareTag (Constants.TANK3D_TAG_ENEMY))
			return;
		HealthController hc = other.gameObject.GetComponent<HealthController> ();
		if (hc != null && hc.isDead)
			return;
		EnemyInKillRange = other.gameObject;
	}

	void OnTriggerExit (Collider other) {
		if (other.CompareTag (Constants.TANK3D_TAG_ENEMY) && other.gameObject == EnemyInKillRange)
			EnemyInKillRange = null;
	}

	public void KillEnemy (int deathType) {
		if (EnemyInKillRange == null)
			return;
		HealthController hc = EnemyInKillRange.GetComponent<HealthController> ();
		// Damage equal to health leaves exactly zero, which counts as dead; deathType, such as
		// STRANGLED, goes to the animator.
		if (hc != null)
			hc.getHitWithDamage (hc.health, deathType, true);
		EnemyInKillRange = null;
	}
}
