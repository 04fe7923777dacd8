/*
 * On the fight tutorial level, while its stored preference is not 1, turns this object's colliders
 * on and adds one to Constants.tutorialIncremental the first time the player enters.
 */
using UnityEngine;

public class tutorialEnemyCatch : MonoBehaviour {
	// Use this for initialization
    private bool local_Lock;
	void Start () {
		if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1) {
			Collider[] cols = this.gameObject.GetComponents<Collider> ();
			foreach (var item in cols) {
				item.enabled = true;
			}
		}
	}
	/// <summary>
	/// Repeats Start's check so the colliders are turned back on each time the object is
	/// re-enabled.
	/// </summary>
	void OnEnable()
	{
		if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1) {
			Collider[] cols = this.gameObject.GetComponents<Collider> ();
			foreach (var item in cols) {
				item.enabled = true;
			}
		}
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag (Constants.TANK3D_TAG_PLAYER) && Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1 && !local_Lock) {
			// The lock is never reset, so each instance adds to the counter at most once.
			local_Lock = true;
			Constants.tutorialIncremental++;
		}
	}
}
