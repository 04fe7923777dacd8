/*
 * Applies melee weapon hits: trigger and physics contacts are routed by the target's tag and by
 * flags the owner sets (player, enemy attack, down animation, panda) to a HealthController damage
 * call. The owner's colliders, found through self, are kept apart from the weapon's own. After one
 * frame, Start leaves the weapon colliders off, and enableCollider turns them on while telling
 * physics to ignore the owner. disableCollider switches them off again. Enemy hits also spawn a
 * bang effect above the player, at most one per half second, and can alert enemy AI and start a
 * second music track.
 */
using UnityEngine;
using System.Collections;

public class WeaponCollisionCheck : MonoBehaviour
{
    /// <summary>
    /// Marks a weapon carried by the panda: its trigger hits on enemies deal a flat 5 and skip the
    /// bang effect and tutorial rules.
    /// </summary>
    public bool isPanda;
    /// <summary>
    /// Collider on the owner; Start reads every collider on its GameObject into SelfColliders.
    /// </summary>
    public Collider self;
    /// <summary>
    /// Gates OnCollisionEnter only; while false, physics collisions deal nothing, but trigger hits
    /// still count.
    /// </summary>
    public bool canHit;
    public GameObject bloodSplat;
    /// <summary>
    /// Set only through SetIsPlayer; when true, OnCollisionEnter treats anything with a
    /// HealthController as a target.
    /// </summary>
    private bool isPlayer;
    private bool enemyAttack;
    private bool isDownAnnim;
    /// <summary>
    /// True from a bang-effect spawn until HitParticleReset runs 0.5 s later, so rapid hits spawn
    /// at most one effect in that window.
    /// </summary>
    private bool isBoomParticle;
    public HealthController healthController;
    /// <summary>
    /// Stays null until Start finishes, and enableCollider skips the ignore pairing while it is
    /// null.
    /// </summary>
    private Collider[] SelfColliders;
    /// <summary>
    /// hitDamage is the per-hit amount for collisions and for sneakMode 0 trigger hits; sneakMode 1
    /// enemy hits use a fixed 100 instead.
    /// </summary>
    public float totalHitDamage = 10f, hitDamage = 10f;
    public bool soundLock;

    public void setEnemyAttack(bool attack)
    {
        enemyAttack = attack;
    }

    /// <summary>
    /// Waits until the end of the first frame before reading colliders. Each weapon collider is
    /// enabled and then disabled once per owner collider. With at least one owner collider, every
    /// weapon collider ends disabled; with none, or with self unset, they are left as they were.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        if (self)
        {
            SelfColliders = self.GetComponents<Collider>();
            Collider[] cols = GetComponents<Collider>();
            foreach (Collider col in cols)
            {
                if (SelfColliders != null)
                {
                    foreach (Collider selfCol in SelfColliders)
                    {
                        col.enabled = true;
                        if (selfCol.enabled)
                        {
                        }
                        col.enabled = false;
                    }
                }
            }
        }
    }

    public void enableCollider()
    {
        // Enables every collider on this GameObject and, once SelfColliders is known, pairs each
        // one with every enabled owner collider in Physics.IgnoreCollision so the weapon cannot
        // strike its wielder. Example: two weapon colliders and three enabled owner colliders give
        // six ignored pairs.
        Collider[] cols = GetComponents<Collider>();
        foreach (Collider col in cols)
        {
            col.enabled = true;
            if (SelfColliders != null)
            {
                foreach (Collider selfCol in SelfColliders)
                {
                    col.enabled = true;
                    if (selfCol.enabled && col.enabled)
                    {
                        Physics.IgnoreCollision(col, selfCol);
                    }

                }
            }
        }
    }

    public void disableCollider()
    {
        // Turns off only this GameObject's colliders and leaves the owner colliders and the ignore
        // pairs alone.
        Collider[] cols = GetComponents<Collider>();
        foreach (Collider col in cols)
        {
            col.enabled = false;
        }
    }
    void UnlockSound()
    {
        soundLock = false;
    }
    void OnTriggerEnter(Collider other)
    {
        // The branches are tried in order and only the first match runs, so an enemy struck by a
        // non-panda weapon never reaches the panda-tag case.
        if (other.CompareTag(Constants.TANK3D_TAG_ENEMY) && !isPanda)
        {
            if (Constants.Selected_Level != Constants.fightTutorialLevel)
            {
                HealthController hp = other.gameObject.GetComponent<HealthController>();

                // sneakMode 0 deals hitDamage and sneakMode 1 deals 100; any other value deals
                // nothing here and also skips the effect.
                if (Constants.sneakMode == 0)
                {
                    // The effect is placed 2 units above the player rather than at the struck
                    // enemy, and finding it needs a Player-tagged object in the scene.
                    Vector3 playerPos = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).gameObject.transform.position;
                    playerPos.y = playerPos.y + 2f;//for visible animation above playerhead 
                    // Random.Range with integers excludes the upper bound, so the effect loaded
                    // from Resources is one of bang1 to bang4.
                    int randomIndex = Random.Range(1, 5);
                    if (!isBoomParticle)
                    {
                        isBoomParticle = true;
                        Instantiate(Resources.Load("BangParticle/bang" + randomIndex.ToString()), playerPos, Quaternion.identity);
                        Invoke("HitParticleReset", 0.5f);
                    }
                    hp.getHitWithDamage(hitDamage, 1, true);
                }
                else if (Constants.sneakMode == 1)
                {
                    Vector3 playerPos = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).gameObject.transform.position;
                    playerPos.y = playerPos.y + 2f;//for visible animation above playerhead 
                    int randomIndex = Random.Range(1, 5);
                    if (!isBoomParticle)
                    {
                        isBoomParticle = true;
                        Instantiate(Resources.Load("BangParticle/bang" + randomIndex.ToString()), playerPos, Quaternion.identity);
                        Invoke("HitParticleReset", 0.5f);
                    }
                    hp.getHitWithDamage(100, 1, true);
                }
            }
            else
            {
                // In the fight tutorial level, stages below 3 act like normal play, except that
                // the effect spawns even for sneakMode values that deal no damage.
                if (Constants.tutorialIncremental < 3)
                {
                    HealthController hp = other.gameObject.GetComponent<HealthController>();
                    Vector3 playerPos = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).gameObject.transform.position;
                    playerPos.y = playerPos.y + 2f;//for visible animation above playerhead 
                    int randomIndex = Random.Range(1, 5);
                    if (!isBoomParticle)
                    {
                        isBoomParticle = true;
                        Instantiate(Resources.Load("BangParticle/bang" + randomIndex.ToString()), playerPos, Quaternion.identity);
                        Invoke("HitParticleReset", 0.5f);
                    }
                    if (Constants.sneakMode == 0)
                    {
                        hp.getHitWithDamage(hitDamage, 1, true);
                    }
                    else if (Constants.sneakMode == 1)
                    {
                        hp.getHitWithDamage(100, 1, true);
                    }
                    
                }
                else
                {
                    // From stage 3 on, enemy hits count only while tutorialScripts.comboTutorial
                    // is set; otherwise they are ignored.
                    if (tutorialScripts.comboTutorial)
                    {
                        Vector3 playerPos = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).gameObject.transform.position;
                        playerPos.y = playerPos.y + 2f;//for visible animation above playerhead 
                        int randomIndex = Random.Range(1, 5);
                        if (!isBoomParticle)
                        {
                            isBoomParticle = true;
                            Instantiate(Resources.Load("BangParticle/bang" + randomIndex.ToString()), playerPos, Quaternion.identity);
                            Invoke("HitParticleReset", 0.5f);
                        }
                        HealthController hp = other.gameObject.GetComponent<HealthController>();
                        if (Constants.sneakMode == 0)
                        {
                            hp.getHitWithDamage(hitDamage, 1, true);
                        }
                        else if (Constants.sneakMode == 1)
                        {
                            hp.getHitWithDamage(100, 1, true);
                        }
                    }
                }
            }
            
        }
            else if (other.CompareTag(Constants.TANK3D_TAG_ENEMY) && isPanda)
            {
                // Panda weapons deal a flat 5 whatever the sneakMode or tutorial stage.
                HealthController hp = other.gameObject.GetComponent<HealthController>();
                hp.getHitWithDamage(5f, 1, true);
            }
            else if (other.CompareTag(Constants.TANK3D_TAG_CIVILIAN))
            {
                // Civilian hits use the civilian damage call with zero damage, and only when the
                // civilian has a HealthController.
                HealthController hp = other.gameObject.GetComponent<HealthController>();
                if(hp!=null)
                    hp.getHitWithDamageCivilians(0f, 1, true);

            }
            else if (other.gameObject.tag.Equals(Constants.pandaTag) && this.gameObject.layer != 10) //10 is layer for panda.
            {
                // A weapon on layer 10 never damages panda-tagged objects; any other weapon deals
                // hitDamage to them.
                HealthController hp = other.gameObject.GetComponent<HealthController>();

                hp.getHitWithDamage(hitDamage, 1, true);
            }
        
    }
    /// <summary>
    /// Called through Invoke 0.5 s after an effect spawns, so the next hit can spawn another
    /// effect.
    /// </summary>
    void HitParticleReset()
    {
        isBoomParticle = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!canHit)
            return;
        // Objects without a HealthController are ignored completely, including the family check
        // below.
        HealthController hp = collision.gameObject.GetComponent<HealthController>();
        if (hp != null)
        {
            // A player's weapon damages anything with health and skips every later branch.
            if (isPlayer)
            {
                // The blood splat is created, scheduled for destruction after 1 s, then moved to
                // the first contact point.
                GameObject blood = Instantiate(bloodSplat) as GameObject;
                Destroy(blood, 1);
                blood.transform.position = collision.contacts[0].point;
                hp.getHitWithDamage(hitDamage, 1, true);
                // Struck AI starts chasing and becomes alert; striking a prisoner also sets alert
                // and chase on every enemy-tagged object.
                if (collision.gameObject.GetComponent<AIController>())
                {
                    collision.gameObject.GetComponent<AIController>().isNeedToChase = true;
                    collision.gameObject.GetComponent<AIController>().isAlert = true;

                    if (collision.gameObject.GetComponent<AIController>().is_prisoner)
                    {
                        GameObject[] enemyList = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
                        foreach (GameObject enemy in enemyList)
                        {
                            enemy.GetComponent<AIController>().isAlert = true;
                            enemy.GetComponent<AIController>().isNeedToChase = true;
                        }
                    }
                    // Any AI struck by the player starts the second music track if it is not
                    // already playing.
                    BgMusic2Enabler(true);
                }
            }
            else if (collision.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
            {
                // Enemy weapons hurt the player only while setEnemyAttack(true) is in effect.
                if (enemyAttack)
                {
                    hp.getHitWithDamage(hitDamage, 1, true);
                }
            }
            else if (collision.gameObject.tag.Equals(Constants.pandaTag))
            {
                if (enemyAttack)
                {
                    hp.getHitWithDamage(hitDamage, 1, true);
                }
            }
            else if (isDownAnnim)
            {
                // During a down animation the weapon damages any other object with health,
                // whatever enemyAttack says.
                hp.getHitWithDamage(hitDamage, 1, true);
            }
            else
            {
                // Otherwise, touching a family-tagged object that has health sets the global
                // family_die flag without dealing damage.
                if (collision.gameObject.tag.Equals(Constants.TANK3D_TAG_FAMILY))
                {
                    Constants.family_die=true;
                }
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.GetComponent<EnemyController>() != null)
        {
        }
    }
    public void SetIsPlayer(bool isP)
    {
        isPlayer = isP;
    }
    public void SetIsDownAnim(bool isDown)
    {
        isDownAnnim = isDown;
    }
    public void BgMusic2Enabler(bool enable)
    {
        // Looks up the object tagged BgMusic2. Enabling plays it only if it is idle, so repeated
        // hits don't restart it, and disabling stops it. Nothing happens if no such object exists.
        if (enable)
        {
            GameObject bgMusic2 = GameObject.FindGameObjectWithTag("BgMusic2");
            if (bgMusic2 != null)
            {
                if (!bgMusic2.GetComponent<AudioSource>().isPlaying)
                {
                    bgMusic2.GetComponent<AudioSource>().Play();
                }                
            }
        }
        else
        {
            GameObject bgMusic2 = GameObject.FindGameObjectWithTag("BgMusic2");
            if (bgMusic2 != null)
            {
                bgMusic2.GetComponent<AudioSource>().Stop();
            }            
        }
    }
}
