using UnityEngine;

/// <summary>
/// Brings the level's enemies and kids in at mission start, with the level's kill target.
/// </summary>
public class StickManSpawnManager : MonoBehaviour {

	public GameObject[] enemies;
	public GameObject[] kids;
	public StickManSpawnDef spawnDef;

	public void EnableEnemiesAndKids () {
		foreach (GameObject enemy in enemies) {
			if (enemy != null)
				enemy.SetActive (true);
		}
		foreach (GameObject kid in kids) {
			if (kid != null)
				kid.SetActive (true);
		}
		// ShowEnemyCount shows the enemies left from these.
		if (spawnDef != null) {
			Constants.mustKillEnemies = spawnDef.mustKillEnemies;
			Constants.totalEnemies = spawnDef.killEnemiesLimit;
		}
	}
}
