/*
 * Fires a physics projectile along this object's facing on every call, with no reload gate, and
 * gives it this controller's damage. Delay and GunStraight both only set Constants.isGunStraight.
 */
using UnityEngine;

public class SlingShotController : MonoBehaviour
{
	public GameObject smoke;
	public ConstantForce rocketConstant;
	public GameObject ignoreCollision;
	public GameObject shell;
	public GameObject shellPos;
	public float slingShotFireRate = 1f;
	public float bulletSpeed;
	public float damage;
	public float ammoCount;
	private ConstantForce bulletPrefab;
	private BulletController bullet;
	public bool OverrideDamage;
	private float slingShotReload;
	public AudioSource firingSound;

	// Use this for initialization
	void Start ()
	{

	}

	public void Delay()
	{
		Constants.isGunStraight = true;
	}

	public void GunStraight()
	{
		Constants.isGunStraight = true;
	}


	public void fireSlingShot()
	{
		// Unmuting here lets the firing sound be heard from the first shot onward.
		firingSound.mute = false;
		bulletPrefab = (ConstantForce) Instantiate (rocketConstant, transform.position, transform.rotation);
		bulletPrefab.relativeForce = new Vector3 (0, 0, bulletSpeed);
		// Yaw is converted to radians with 3.14 as pi. At y = 180, sin is near 0 and cos near −1,
		// so the shot goes along −z.
		var horizontalDirection = Mathf.Sin (transform.rotation.eulerAngles.y * 3.14f / 180);
		var verticalDirection = Mathf.Cos (transform.rotation.eulerAngles.y * 3.14f / 180);
		bulletPrefab.GetComponent<Rigidbody> ().velocity = new Vector3 (horizontalDirection * bulletSpeed, 0, verticalDirection * bulletSpeed);
		bullet = bulletPrefab.gameObject.GetComponent<BulletController>();
		bullet.damage = damage;
		slingShotReload = 0;
	}
    
}
