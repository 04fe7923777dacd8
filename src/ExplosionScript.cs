/*
 * Runs a short-lived explosion. It plays its sound at once, disables its CapsuleCollider after 0.1
 * s and deactivates the object after 5 s. Colliding enemies take 5000 damage with this explosion's
 * DeathType. Objects tagged Vault get their constraints freed, are pushed along −x, and spawn a
 * door explosion effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionScript : MonoBehaviour
{
    public GameObject DoorExplosion;
    public AudioClip ExplosionSound;
    public int DeathType;
	// Use this for initialization
	void Start ()
	{
        // The 0.1 s delay sets how long the capsule can register hits.
        Invoke("DestroyNow", 0.1f);
        Invoke("DisableEffect", 5);
        playSound(ExplosionSound);
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}
    void playSound(AudioClip sound)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag.Equals(Constants.TANK3D_TAG_ENEMY))
        {
            HealthController h = collision.gameObject.GetComponent<HealthController>();
            h.getHitWithDamage(5000, DeathType, true);
        }
        else if(collision.gameObject.tag.Equals("Vault"))
        {
            StartCoroutine(addForce(collision));

            // The effect spawns half a unit above the vault's position, with no rotation.
            Instantiate(DoorExplosion, new Vector3(collision.transform.position.x, collision.transform.position.y + 0.5f, collision.transform.position.z), Quaternion.identity);
        }
    }

    IEnumerator addForce(Collision col)
    {
        // Starting the count at 1 makes the loop run once: a single push, then a one-second wait
        // before the coroutine ends.
        int count = 1;

        while (count > 0)
        {
            if (col.gameObject.GetComponent<Rigidbody>()  != null)
            {
                col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                col.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(-100, 0, 0));
            }
            count--;
            yield return new WaitForSeconds(1f);
        }
    }

    void DestroyNow()
    {
        gameObject.GetComponent<CapsuleCollider>().enabled = false;
    }

    void DisableEffect()
    {
        gameObject.SetActive(false);
    }
}
