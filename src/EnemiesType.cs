using UnityEngine;

/// <summary>
/// Marks a level character as a civilian (raises his hands when the player draws a gun).
/// </summary>
public class EnemiesType : MonoBehaviour {

	public bool isCivilian;
}
