/*
 * Fires Bullet objects from an object pool, from a muzzle transform, in one of two patterns. Start
 * reads the damage for player cannons, creates the bullet pool and can arm the trigger. setFire
 * then records the muzzle transform and starts firing. Straight shots fly at the set speed, while
 * follow shots home on the first object with the opposing tag. Each bullet comes from the pool and
 * is given its side and damage before it is launched.
 */
using UnityEngine;
using System.Collections;

public class Canon : MonoBehaviour {

	public Bullet bulletPrefab;

	public Constants.Bullet_Pattern mBulletPattern;
	public bool isFiredByPlayer = true;
	public float rateOfFire = 0.25f;
	public float angleOfFire = 90.0f;
	public int numberOfBullets = 2;
	public float bulletSpeed = 10.0f;
	public float startDelay = 1.0f;
	public bool isTriggerOn;
	public float followShotTolerance=2f;
	
	public bool isPlayerBullet=true;
	private Transform BulletTransform;
	public float mBulletDamage;
	bool isFiring;

	void Start () 
	{
		// Player cannons take their damage from stored preferences for the selected gun, while
		// other cannons keep the value set in the inspector.
		if (isFiredByPlayer) {
			setBulletDmaage();
		}
		if (!isFiredByPlayer) {

		}
		if (isTriggerOn) {
			triggerOn ();
		}
		
		ObjectPool.CreatePool<Bullet>(bulletPrefab);



	}

	void Update () 
	{
	}

	public void triggerOn()
	{
		isTriggerOn = true;
		if (!isFiring) {
			isFiring = true;
		}
	}
	
	public void triggerOff()
	{
		isTriggerOn = false;
	}

	public void setFire(Transform posTransform)
	{
		// This must be set before any shot, because getBullet spawns at this transform's position
		// and rotation.
		BulletTransform = posTransform;
		if (isFiredByPlayer) {
			base.StartCoroutine("Fire", startDelay);
		} else {
			// Non-player cannons loop in continuousFire, one shot every rateOfFire seconds (0.25
			// gives four shots a second), until stopCPUFire stops it.
			base.StartCoroutine ("continuousFire", startDelay);
		}
	}

	//for cpu's special ability
	public void stopCPUFire()
	{
		base.StopCoroutine("continuousFire");
	}

	void Fire()
	{
		if(!gameObject.activeSelf) return;
		
		switch (mBulletPattern) 
		{
		case Constants.Bullet_Pattern.STRAIGHT:
			straightFire();
			break;
		case Constants.Bullet_Pattern.FOLLOW:
			followFire();
			break;
		}

		// Firing is marked as finished unless the trigger is still held.
		if (isTriggerOn) {
		} else {
			isFiring = false;
		}
	}
	IEnumerator continuousFire()
	{
		while (true) {
			Fire();
			yield return new WaitForSeconds(rateOfFire);
		}
	}

	#region Bullet Shot Patterns
	private void straightFire()
	{
		Bullet bullet = getBullet();
		bullet.shootSpeed = bulletSpeed;
		bullet.fire();
	}
	
	private void followFire()
	{
	GameObject target;
	
		
	if (isFiredByPlayer) {
			 // Player homing shots chase the first enemy-tagged object and are skipped when none
			 // exists; enemy shots likewise need a Player-tagged object.
			 target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
			if(target==null)return;
		} 
	else 
		{
			target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
			if(target==null)return;
		}

		Bullet bullet = getBullet();
		bullet.shootSpeed = bulletSpeed;

		bullet.startFollowShot (target, bulletSpeed, followShotTolerance);
	}


	#endregion
	
	private Bullet getBullet()
	{
        Bullet bullet = ObjectPoolExtensions.Spawn<Bullet>(bulletPrefab,BulletTransform.position, BulletTransform.rotation);
		// The bullet learns its side and damage here, before the caller sets its speed and
		// launches it.
		bullet.onSpawn (isPlayerBullet, mBulletDamage);
		return bullet;
	}

	void setBulletDmaage(){
		
		mBulletDamage = PreferenceManager.getAirGunAttack (Constants.currentSelectedGunAttack);
		
	}
    

}
