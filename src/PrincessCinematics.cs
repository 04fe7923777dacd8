using UnityEngine;

/// <summary>
/// Marks the princess of the evil cutscene, which the actors look at.
/// </summary>
public class PrincessCinematics : MonoBehaviour {
}
