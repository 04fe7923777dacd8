using UnityEngine;

/// <summary>
/// On the player: the melee hitbox in use and the objects held in hand, by index:
/// 0 fire extinguisher, 1 hose, 2 basic-attack hand, 3 super-move hand.
/// </summary>
public class AttackAnimationEventReciever : MonoBehaviour {

	public WeaponCollisionCheck weapon;
	public GameObject[] playerHandComponents;

	public void enableComponent (int index) {
		SetHandComponent (index, true);
	}

	public void disable_fire_exting_E () {
		SetHandComponent (0, false);
	}

	public void disable_fire_hose_E () {
		SetHandComponent (1, false);
	}

	void SetHandComponent (int index, bool active) {
		if (index >= 0 && index < playerHandComponents.Length && playerHandComponents[index] != null)
			playerHandComponents[index].SetActive (active);
	}
}
