/*
 * Launches a chemical projectile along this object's facing every time ThrowChemicals is called.
 * There is no reload check, unlike the reload gate in ChemicalWeaponController.
 */
using UnityEngine;

public class PlayerThrowChemicals : MonoBehaviour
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


	public void ThrowChemicals()
	{
        bulletPrefab = (ConstantForce)Instantiate(rocketConstant, transform.position, transform.rotation);
        bulletPrefab.relativeForce = new Vector3(0, 0, bulletSpeed);
        // 3.14 stands in for pi in the degree-to-radian conversion. At y = 0, sin is 0 and cos is
        // 1, so the throw goes along +z.
        var horizontalDirection = Mathf.Sin(transform.rotation.eulerAngles.y * 3.14f / 180);
        var verticalDirection = Mathf.Cos(transform.rotation.eulerAngles.y * 3.14f / 180);
        bulletPrefab.GetComponent<Rigidbody>().velocity = new Vector3(horizontalDirection * bulletSpeed, 0, verticalDirection * bulletSpeed);
        bullet = bulletPrefab.gameObject.GetComponent<BulletController>();
        bullet.damage = damage;
        // The reload timer is zeroed here but never read in this class.
        slingShotReload = 0;
    }
}
