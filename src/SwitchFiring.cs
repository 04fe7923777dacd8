using UnityEngine;

/// <summary>
/// Holstered guns shown on the player, one per gun number (index GunNum - 1).
/// </summary>
public class SwitchFiring : MonoBehaviour {

	public GameObject[] dummyGuns;
}
