/*
 * Fires a physics projectile along this object's facing, with a reload gate, and gives it this
 * controller's damage. Delay and GunStraight both only raise the shared Constants.isGunStraight
 * flag.
 */
using UnityEngine;

public class ChemicalWeaponController : MonoBehaviour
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
        // The timer grows only on calls that do not fire, and it starts at 0, so the first call
        // never fires. With a rate of 1 and a call every 0.02 s, the 52nd call fires.
        if(slingShotReload > slingShotFireRate)
        {
            firingSound.mute = false;
            bulletPrefab = (ConstantForce) Instantiate (rocketConstant, transform.position, transform.rotation);
            bulletPrefab.relativeForce = new Vector3 (0, 0, bulletSpeed);
            // Yaw is converted to radians using 3.14 for pi. At y = 90, 90*3.14/180 = 1.57, giving
            // a sine of about 1 and a cosine near 0, so the shot goes almost entirely along +x.
            var horizontalDirection = Mathf.Sin (transform.rotation.eulerAngles.y * 3.14f / 180);
            var verticalDirection = Mathf.Cos (transform.rotation.eulerAngles.y * 3.14f / 180);
            bulletPrefab.GetComponent<Rigidbody> ().velocity = new Vector3 (horizontalDirection * bulletSpeed, 0, verticalDirection * bulletSpeed);
            bullet = bulletPrefab.gameObject.GetComponent<BulletController>();
            bullet.damage = damage;
            slingShotReload = 0;
        }
        else
        {
            slingShotReload += Time.deltaTime;
        }
	}
    
}
