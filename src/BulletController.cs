using UnityEngine;

/// <summary>
/// Damage carried by a thrown projectile (rock, chemical); set by its launcher.
/// </summary>
public class BulletController : MonoBehaviour {

	public float damage;
}
