/*
 * Moves a pooled projectile each frame and damages whichever side it was not fired by. onSpawn
 * must run first: it sets side and damage and leaves the bullet still, and fire or startFollowShot
 * then starts it. Update homes on an active target or else flies along forward, recycling once
 * flownTime reaches lifeTime. Both a homing hit and a tagged trigger contact go through Hit, which
 * ends in Recycle and deactivates the object.
 */
using UnityEngine;

/// <summary>
/// Pooled cannon bullet: flies straight or homes on a target, hurts the other side, then
/// deactivates itself so the pool can reuse it.
/// </summary>
public class Bullet : MonoBehaviour {

	public float shootSpeed = 10f;
	public float lifeTime = 3f;

	bool isPlayerBullet;
	float damage;
	bool isMoving;
	float flownTime;
	GameObject target;
	float tolerance;

	public void onSpawn (bool isPlayerBullet, float damage) {
		this.isPlayerBullet = isPlayerBullet;
		this.damage = damage;
		isMoving = false;
		flownTime = 0;
		target = null;
	}

	public void fire () {
		target = null;
		isMoving = true;
	}

	// tolerance: distance at which the target counts as reached.
	public void startFollowShot (GameObject target, float speed, float tolerance) {
		this.target = target;
		this.tolerance = tolerance;
		shootSpeed = speed;
		isMoving = true;
	}

	void Update () {
		if (!isMoving)
			return;
		float step = shootSpeed * Time.deltaTime;
		flownTime += Time.deltaTime;

		if (target != null && target.activeSelf) {
			float distance = Vector3.Distance (transform.position, target.transform.position);
			// A hit is taken when the remaining distance fits inside one step, so MoveTowards
			// never stops short of the target; at speed 10 and 0.02 s per frame the step is 0.2,
			// so a target 0.15 away is hit.
			if (distance <= tolerance || distance <= step) {
				Hit (target);
				return;
			}
			transform.position = Vector3.MoveTowards (transform.position, target.transform.position, step);
		} else {
			transform.position = transform.position + transform.forward * step;
		}

		if (flownTime >= lifeTime)
			Recycle ();
	}

	void OnTriggerEnter (Collider other) {
		if (!isMoving)
			return;
		string otherSide = isPlayerBullet ? Constants.TANK3D_TAG_ENEMY : Constants.TANK3D_TAG_PLAYER;
		if (other.CompareTag (otherSide))
			Hit (other.gameObject);
	}

	void Hit (GameObject victim) {
		HealthController hc = victim.GetComponent<HealthController> ();
		if (hc != null)
			hc.getHitWithDamage (damage, 1, true);
		Recycle ();
	}

	void Recycle () {
		isMoving = false;
		target = null;
		gameObject.SetActive (false);
	}
}
