using UnityEngine;

/// <summary>
/// Panda helper spawner; enableLittlePanda shows the little panda beside the player.
/// </summary>
public class SpawnPanda : MonoBehaviour {

	public static bool enableLittlePanda;
}
