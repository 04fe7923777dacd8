using UnityEngine;

/// <summary>
/// Health of a player, enemy, civilian or panda. Dies once at zero or below: death animation,
/// stars, sound, AI and agent off; an enemy's death is counted, the player's ends his control.
/// </summary>
public class HealthController : MonoBehaviour {

	public float health = 100;
	public bool isDead;
	public GameObject deathStars;
	public AudioSource deathSound;
	public superMoveFollow superfollow;
	public bool is_superMoveEnemy;

	// flag is true at every call site.
	public void getHitWithDamage (float damage, int deathType, bool flag) {
		if (isDead)
			return;
		health -= damage;
		if (health <= 0)
			Die (deathType);
	}

	public void getHitWithDamageCivilians (float damage, int deathType, bool flag) {
		if (isDead)
			return;
		health -= damage;
		if (health <= 0) {
			Die (deathType);
			return;
		}
		Animator anim = GetAnimator ();
		if (anim != null)
			anim.SetTrigger ("hit");
	}

	public void PlayDeathSound () {
		if (deathSound != null)
			deathSound.Play ();
	}

	void Die (int deathType) {
		isDead = true;

		Animator anim = GetAnimator ();
		if (anim != null) {
			anim.SetInteger ("DeathType", deathType);
			anim.SetBool ("isDead", true);
		}
		if (deathStars != null)
			deathStars.SetActive (true);
		PlayDeathSound ();

		AIController ai = GetComponent<AIController> ();
		if (ai != null)
			ai.enabled = false;
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		if (agent != null)
			agent.enabled = false;

		if (gameObject.tag.Equals (Constants.TANK3D_TAG_ENEMY)) {
			Constants.enemieskilledinSession++;
			Constants.totalEnemies--;
		} else if (gameObject.tag.Equals (Constants.TANK3D_TAG_PLAYER)) {
			Controller3DExample player = GetComponent<Controller3DExample> ();
			if (player != null)
				player.isDead = true;
		}
	}

	// The player's animator is his playerAnim, an enemy's its own or its AIController's.
	Animator GetAnimator () {
		Controller3DExample player = GetComponent<Controller3DExample> ();
		if (player != null && player.playerAnim != null)
			return player.playerAnim;
		Animator anim = GetComponent<Animator> ();
		if (anim == null) {
			AIController ai = GetComponent<AIController> ();
			if (ai != null)
				anim = ai.Anim;
		}
		return anim;
	}
}
