/*
 * Combat behaviour is checked with xUnit on a freshly built level scene. xUnit constructs the
 * class anew for every fact, so the constructor resets the host and the static game flags before
 * building the scene and running it for five seconds. The helpers make tagged bodies, cannons and
 * launchers, and deliver trigger and collision messages through SendMessage as the engine would.
 * Each fact then advances time with Host.Run or Host.Step and asserts on health values, animator
 * parameters and the clones counted by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Shot = Constants.Bullet_Pattern;

// Combat on the example's level scene.
public class CombatTests {

	readonly LevelScene l;

	public CombatTests () {
		Host.Reset ();
		// These flags are statics, so without this reset a value set by an earlier fact in the
		// same process would leak into the next one.
		Constants.enableControls = true;
		Constants.isHangingWithObject = Constants.isPlayerSittingOnChair = Constants.isPlayerDizzy = Constants.inTruck = false;
		SpawnPanda.enableLittlePanda = tutorialScripts.comboTutorial = Constants.family_die = false;
		PlayerCustomizeSelectPlayer.playerNum = Constants.sneakMode = Constants.tutorialIncremental = Constants.enemieskilledinSession = 0;
		Constants.fightTutorialLevel = 2;
		l = LevelScene.Build ();
		Host.Run (5f);
	}

	// The begin button pressed: the enemy comes in.
	void Begin () => l.begin.SendMessage ("onMissionContinuePressed");

	/// <summary>
	/// With worldPositionStays false the child keeps its default local pose, so it sits at the
	/// parent's origin with the parent's rotation.
	/// </summary>
	static GameObject Child (string name, Transform parent) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent, false);
		return go;
	}

	// A tagged body with a collider (and health 100).
	static GameObject Target (string tag, bool health = true) {
		GameObject go = new GameObject (tag);
		go.tag = tag;
		go.AddComponent<CapsuleCollider> ();
		// Passing health as false gives a body with no HealthController. Hp would throw on such a
		// body, so it is only used to check that hitting it does not fail.
		if (health)
			go.AddComponent<HealthController> ().health = 100;
		return go;
	}

	static float Hp (GameObject go) => go.GetComponent<HealthController> ().health;

	/// <summary>
	/// The other body's Collider is handed over as the engine does on an overlap. Strike instead
	/// wraps that collider in a Collision whose single contact lies at point.
	/// </summary>
	static void Trigger (Component weapon, GameObject other) => weapon.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());

	static void Strike (Component weapon, GameObject other, Vector3 point = default) =>
		weapon.SendMessage ("OnCollisionEnter", new Collision (other.GetComponent<Collider> (), new ContactPoint (point)));

	/// <summary>
	/// FindObjectsOfType skips objects that are not active in the hierarchy, so a clone that has
	/// been deactivated no longer counts. Clones are recognised by the prefab's name followed by
	/// "(Clone)".
	/// </summary>
	static GameObject[] Clones (string prefab) => Object.FindObjectsOfType<GameObject> ().Where (g => g.name.StartsWith (prefab) && g.name.EndsWith ("(Clone)")).ToArray ();

	/// <summary>
	/// The tolerance is 0.05 units of distance.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) => Assert.True (Vector3.Distance (expected, actual) < 0.05f);

	/// <summary>
	/// Only bullets whose own object is active (activeSelf) are counted.
	/// </summary>
	static Bullet[] Bullets () => Object.FindObjectsOfType<Bullet> ().Where (b => b.gameObject.activeSelf).ToArray ();

	/// <summary>
	/// The cannon stands at (0, 1, z) with its default rotation, so its forward is +z. Both player
	/// flags are set to the same value.
	/// </summary>
	static Canon Cannon (bool byPlayer, float z) {
		GameObject prefab = Host.Prefab ("Bullet");
		Canon c = new GameObject ("Canon").AddComponent<Canon> ();
		c.transform.position = new Vector3 (0, 1, z);
		c.bulletPrefab = prefab.AddComponent<Bullet> ();
		c.isFiredByPlayer = c.isPlayerBullet = byPlayer;
		return c;
	}

	// A launcher on the player at yaw 90 throwing rocks at 20 for 30 damage, its sound muted.
	T Launcher<T> () where T : MonoBehaviour {
		// With the launcher at the player's origin and yawed 90 degrees, its forward (0, 0, 1)
		// becomes (1, 0, 0). That is why Thrown expects a speed-20 throw as the velocity (20, 0,
		// 0).
		GameObject go = Child ("Launcher", l.player.transform);
		go.transform.localRotation = Quaternion.Euler (0, 90, 0);
		GameObject rock = Host.Prefab ("Rock");
		rock.AddComponent<Rigidbody> ();
		rock.AddComponent<BulletController> ();
		// dynamic is used because the three launcher types share these field names but no shown
		// common base. A type lacking one of the fields fails at run time with a binder exception.
		dynamic launcher = go.AddComponent<T> ();
		launcher.rocketConstant = rock.AddComponent<ConstantForce> ();
		launcher.bulletSpeed = 20;
		launcher.damage = 30;
		launcher.firingSound = go.AddComponent<AudioSource> ();
		launcher.firingSound.mute = true;
		return launcher;
	}

	/// <summary>
	/// Every active ConstantForce counts as a thrown rock, including rocks from other launchers in
	/// the same fact. This only works because all launchers sit at the same player origin.
	/// </summary>
	static void Thrown (Component launcher, int count) {
		ConstantForce[] rocks = Object.FindObjectsOfType<ConstantForce> ();
		Assert.Equal (count, rocks.Length);
		foreach (ConstantForce r in rocks) {
			Near (launcher.transform.position, r.transform.position);
			Assert.Equal (new Vector3 (0, 0, 20), r.relativeForce);
			Near (new Vector3 (20, 0, 0), r.GetComponent<Rigidbody> ().velocity);
			Assert.Equal (30f, r.GetComponent<BulletController> ().damage);
		}
	}

	/// <summary>
	/// The hitbox starts disabled. Arming it registers an ignored pair with the player's collider
	/// only while that collider is enabled.
	/// </summary>
	[Fact]
	public void EnableColliderArmsTheHitbox () {
		WeaponCollisionCheck w = l.weapons[0];
		BoxCollider box = w.GetComponent<BoxCollider> ();
		Assert.False (box.enabled);
		l.playerCollider.enabled = false;
		w.SendMessage ("enableCollider");
		Assert.True (box.enabled && !Physics.GetIgnoreCollision (box, l.playerCollider));
		l.playerCollider.enabled = true;
		w.SendMessage ("enableCollider");
		Assert.True (Physics.GetIgnoreCollision (box, l.playerCollider));

		w.SendMessage ("disableCollider");
		Assert.False (box.enabled);
		w.soundLock = true;
		w.SendMessage ("UnlockSound");
		Assert.False (w.soundLock);
	}

	[Fact]
	public void MeleeHitsByModeWithABangEachHalfSecond () {
		Begin ();
		WeaponCollisionCheck w = l.weapons[0];
		w.enableCollider ();
		// Each hit waits the given number of seconds, strikes the enemy once, then checks the
		// enemy's health and the running total of bang clones.
		void Hit (float wait, float health, int bangs) {
			Host.Run (wait);
			Trigger (w, l.enemy);
			Assert.Equal (health, Hp (l.enemy));
			Assert.Equal (bangs, Clones ("BangParticle/bang").Length);
		}
		// Each counted hit costs 10 health. A bang appears on the first hit, not on the hit 0.1 s
		// later, and again 0.4 s after that, once 0.5 s have passed since the previous bang.
		Hit (0, 90, 1);
		Hit (0.1f, 80, 1);
		Hit (0.4f, 70, 2);
		// In sneak mode 2 the hit neither hurts nor bangs, even though 0.5 s have passed since the
		// last bang.
		Constants.sneakMode = 2;
		Hit (0.5f, 70, 2);
		Constants.sneakMode = 0;
		// On the fight tutorial level, step 2 lets hits land (health 70 to 60, third bang) and
		// step 3 blocks them. Setting comboTutorial lets them land again (50, fourth bang).
		Constants.Selected_Level = Constants.fightTutorialLevel;
		Constants.tutorialIncremental = 2;
		Hit (0, 60, 3);
		Constants.tutorialIncremental = 3;
		Hit (0.5f, 60, 3);
		tutorialScripts.comboTutorial = true;
		Hit (0, 50, 4);
		// Sneak mode 1 takes 100 at once, from 50 to -50. No bang is added because no time has
		// passed since the last one.
		Constants.sneakMode = 1;
		Hit (0, -50, 4);
		// The bang appears 2 units above the player.
		Near (l.player.transform.position + new Vector3 (0, 2, 0), Clones ("BangParticle/bang")[0].transform.position);
	}

	/// <summary>
	/// The panda's paw takes 5 from the enemy. The player's weapon leaves civilians untouched, and
	/// the panda ends at 90 from the two hits together.
	/// </summary>
	[Fact]
	public void PandaCivilianAndPandaHits () {
		Begin ();
		WeaponCollisionCheck w = l.weapons[0], paw;
		w.enableCollider ();
		GameObject hand = new GameObject ("PandaWeapon");
		hand.layer = 10;
		hand.AddComponent<BoxCollider> ().isTrigger = true;
		paw = hand.AddComponent<WeaponCollisionCheck> ();
		paw.isPanda = true;
		GameObject civilian = Target ("civilian"), panda = Target ("panda");

		Trigger (paw, l.enemy);
		Assert.Equal (95, Hp (l.enemy));
		Trigger (w, civilian);
		Trigger (w, Target ("civilian", false));
		Assert.Equal (100f, Hp (civilian));
		Trigger (w, panda);
		Trigger (paw, panda);
		Assert.Equal (90f, Hp (panda));
		// Striking the civilian that has no HealthController must not have logged an exception.
		Assert.DoesNotContain (Host.Log, line => line.StartsWith ("Exception:"));
	}

	/// <summary>
	/// While canHit is false a strike does nothing. Once it is true, a strike bleeds at the contact
	/// point, takes 10, alerts the struck enemy's AI and starts the BgMusic2 source, but not the
	/// other guard. The blood splat is gone a second later.
	/// </summary>
	[Fact]
	public void PlayerStrikeBleedsAndAlerts () {
		Begin ();
		AudioSource music = Target ("BgMusic2", false).AddComponent<AudioSource> ();
		AIController guard = Target ("enemy").AddComponent<AIController> ();
		l.player.UpdateWeapon (1);
		WeaponCollisionCheck w = l.weapons[1];
		// A solid hitbox: Unity sends collisions to no trigger.
		w.GetComponent<BoxCollider> ().isTrigger = false;
		Host.Step ();
		w.enableCollider ();
		Vector3 at = new Vector3 (1, 1, 2);
		Strike (w, l.enemy, at);
		Assert.True (Hp (l.enemy) == 100 && Clones ("BloodSplat").Length == 0);

		w.canHit = true;
		Strike (w, l.enemy, at);
		Near (at, Assert.Single (Clones ("BloodSplat")).transform.position);
		Assert.Equal (90f, Hp (l.enemy));
		Assert.True (l.enemyAI.isAlert && l.enemyAI.isNeedToChase && music.isPlaying);
		Assert.False (guard.isAlert);
		Host.Run (1f);
		Assert.Empty (Clones ("BloodSplat"));
		w.BgMusic2Enabler (false);
		Assert.False (music.isPlaying);

		// When the struck enemy is a prisoner, the other guard is the one that gets alerted and
		// sent to chase.
		l.enemyAI.is_prisoner = true;
		Strike (w, l.enemy, at);
		Assert.True (guard.isAlert && guard.isNeedToChase);
	}

	/// <summary>
	/// Outside the attack state the enemy's weapon hurts nobody, yet it still sets family_die. In
	/// the attack state the player and the panda each lose 10, and the family body is struck after
	/// SetIsDownAnim(true) and also loses 10.
	/// </summary>
	[Fact]
	public void EnemyWeaponHurtsInAttackOrDownAnimation () {
		Begin ();
		GameObject hand = Child ("EnemyWeapon", l.enemy.transform);
		hand.AddComponent<BoxCollider> ();
		WeaponCollisionCheck w = hand.AddComponent<WeaponCollisionCheck> ();
		w.self = l.enemy.GetComponent<Collider> ();
		w.canHit = true;
		GameObject player = l.player.gameObject, panda = Target ("panda"), family = Target ("family");
		Host.Step ();
		w.enableCollider ();

		w.setEnemyAttack (false);
		Strike (w, player);
		Strike (w, panda);
		Strike (w, family);
		Assert.True (Hp (player) == 100 && Hp (panda) == 100 && Hp (family) == 100);
		Assert.True (Constants.family_die);
		w.setEnemyAttack (true);
		Strike (w, player);
		Strike (w, panda);
		w.SetIsDownAnim (true);
		Strike (w, family);
		Assert.True (Hp (player) == 90 && Hp (panda) == 90 && Hp (family) == 90);
	}

	/// <summary>
	/// The blast takes the enemy from 100 to -4900, a loss of 5000, and sets its death type from
	/// DeathType 2. It frees the vault's constraints and pushes it toward negative x, spawning the
	/// door explosion 0.5 above the vault at (4, 1.5, 0), and leaves the untagged crate at 100.
	/// </summary>
	[Fact]
	public void ExplosionKillsAndKnocksVaults () {
		Begin ();
		GameObject prefab = Host.Prefab ("Explosion");
		prefab.AddComponent<CapsuleCollider> ();
		prefab.AddComponent<AudioSource> ();
		ExplosionScript ex = prefab.AddComponent<ExplosionScript> ();
		ex.DeathType = 2;
		ex.DoorExplosion = Host.Prefab ("DoorExplosion");
		GameObject vault = Target ("Vault", false), crate = Target ("Untagged");
		vault.transform.position = new Vector3 (4, 1, 0);
		Rigidbody body = vault.AddComponent<Rigidbody> ();
		body.constraints = RigidbodyConstraints.FreezeAll;
		GameObject blast = Object.Instantiate (prefab);
		Host.Step ();

		foreach (GameObject hit in new[] { l.enemy, vault, crate })
			Strike (blast.transform, hit);
		Assert.True (l.enemyHealth.isDead && Hp (l.enemy) == -4900 && l.enemyAnim.GetInteger ("DeathType") == 2);
		Assert.True (body.constraints == RigidbodyConstraints.None && body.velocity.x < 0);
		Near (new Vector3 (4, 1.5f, 0), Assert.Single (Clones ("DoorExplosion")).transform.position);
		Assert.Equal (100f, Hp (crate));

		// After 0.1 s the blast's collider is off, and after 5 s in all the blast object is
		// inactive. Only one force was added to the vault.
		Host.Run (0.1f);
		Assert.False (blast.GetComponent<CapsuleCollider> ().enabled);
		Host.Run (4.9f);
		Assert.False (blast.activeSelf);
		Assert.Equal (1, body.forcesAdded);
	}

	/// <summary>
	/// Strangling does nothing until the enemy has entered the kill range trigger. Once it has, the
	/// attack type is 6 and the enemy dies with the strangled death type.
	/// </summary>
	[Fact]
	public void StrangleKillsTheEnemyInRange () {
		Begin ();
		l.player.SendMessage ("OnStrangleAtackStart");
		Assert.False (l.playerAnim.GetBool ("Attacking") || l.enemyHealth.isDead);

		Trigger (l.killRange, l.enemy);
		l.player.SendMessage ("OnStrangleAtackStart");
		Assert.True (l.playerAnim.GetBool ("Attacking") && l.playerAnim.GetInteger ("AttackType") == 6);
		Assert.True (l.enemyHealth.isDead && l.enemyAnim.GetInteger ("DeathType") == KillEnemyRange.STRANGLED);
	}

	/// <summary>
	/// Gun attack 1 gives 15 damage. A following shot fired before the enemy comes in spawns
	/// nothing. A straight shot from (0, 1, 0) reaches (0, 1, 5) in 0.5 s, so it travels 10 units
	/// per second along +z.
	/// </summary>
	[Fact]
	public void PlayerCannonShootsStraightOrAtAnEnemy () {
		Constants.currentSelectedGunAttack = 1;
		Canon c = Cannon (true, 0);
		Host.Step ();
		Assert.Equal (15f, c.mBulletDamage);
		c.mBulletPattern = Shot.FOLLOW;
		c.setFire (c.transform);
		Assert.Empty (Bullets ());

		Begin ();
		c.mBulletPattern = Shot.STRAIGHT;
		c.setFire (c.transform);
		Bullet b = Assert.Single (Bullets ());
		Host.Run (0.5f);
		Near (new Vector3 (0, 1, 5), b.transform.position);

		// The following shot hits the enemy for the full 15, from 100 to 85.
		c.mBulletPattern = Shot.FOLLOW;
		c.setFire (c.transform);
		Host.Run (0.5f);
		Assert.Equal (85f, Hp (l.enemy));

		c.triggerOn ();
		Assert.True (c.isTriggerOn);
		c.triggerOff ();
		Assert.False (c.isTriggerOn);
	}

	/// <summary>
	/// With rateOfFire 0.25, shots come at 0, 0.25 and 0.5 s, so 3 bullets exist after 0.6 s. Once
	/// stopped, none remain 3 s later, and the player has lost 3 × 5 = 15.
	/// </summary>
	[Fact]
	public void CpuCannonFiresAtThePlayerUntilStopped () {
		Begin ();
		Canon c = Cannon (false, 20);
		c.mBulletPattern = Shot.FOLLOW;
		c.rateOfFire = 0.25f;
		c.mBulletDamage = 5;
		Host.Step ();
		c.setFire (c.transform);
		Assert.Single (Bullets ());
		Host.Run (0.6f);
		Assert.Equal (3, Bullets ().Length);
		c.stopCPUFire ();
		Host.Run (3f);
		Assert.Empty (Bullets ());
		Assert.Equal (85f, l.playerHealth.health);
	}

	/// <summary>
	/// DisableGun with a sling shot sets the throwSlingShot animator flag, unmutes the firing sound
	/// and throws one rock per call.
	/// </summary>
	[Fact]
	public void DisableGunThrowsASlingShotRock () {
		Begin ();
		Controller3DExample p = l.player;
		p.hasSlingShot = true;
		p.switchFiring = p.gameObject.AddComponent<SwitchFiring> ();
		p.switchFiring.dummyGuns = new[] { Child ("DummyGun", p.transform) };
		p.fireGun = p.waterGun = p.slingShotLaser = Child ("Guns", p.transform);
		p.slingShotController = Launcher<SlingShotController> ();
		p.slingShot = p.slingShotController.gameObject;

		p.SendMessage ("DisableGun");
		Assert.True (l.playerAnim.GetBool ("throwSlingShot"));
		Assert.False (p.slingShotController.firingSound.mute);
		Thrown (p.slingShotController, 1);
		p.SendMessage ("DisableGun");
		Thrown (p.slingShotController, 2);
	}

	[Fact]
	public void ChemicalsThrowAfterReloadOrAtEachCall () {
		Begin ();
		ChemicalWeaponController chem = Launcher<ChemicalWeaponController> ();
		// With integer division, call / 5 is 0 for calls 1 to 4 and 1 at call 5. So no rock is
		// thrown until the fifth call, each call coming after a Host.Step(0.3f).
		for (int call = 1; call <= 5; call++) {
			Host.Step (0.3f);
			chem.fireSlingShot ();
			Thrown (chem, call / 5);
		}
		Assert.False (chem.firingSound.mute);

		// This thrower throws on every call. Its two rocks plus the chemical launcher's one give
		// 3.
		PlayerThrowChemicals thrower = Launcher<PlayerThrowChemicals> ();
		thrower.ThrowChemicals ();
		thrower.ThrowChemicals ();
		Thrown (thrower, 3);
	}

	/// <summary>
	/// SlingShotSFX plays the matching source for each event. Both the Delay and GunStraight events
	/// set isGunStraight on all three launcher types.
	/// </summary>
	[Fact]
	public void LauncherEventsPlaySoundsAndStraightenGun () {
		Begin ();
		SlingShotController sling = Launcher<SlingShotController> ();
		SlingShotSFX sfx = sling.gameObject.AddComponent<SlingShotSFX> ();
		sfx.slingShotReady = sling.gameObject.AddComponent<AudioSource> ();
		sfx.slingShotThrow = sling.gameObject.AddComponent<AudioSource> ();
		sling.SendMessage ("PlaySlingShotReady");
		Assert.True (sfx.slingShotReady.isPlaying && !sfx.slingShotThrow.isPlaying);
		sling.SendMessage ("PlaySlingShotThrow");
		Assert.True (sfx.slingShotThrow.isPlaying);

		foreach (Component launcher in new Component[] { sling, Launcher<ChemicalWeaponController> (), Launcher<PlayerThrowChemicals> () })
			foreach (string evt in new[] { "Delay", "GunStraight" }) {
				Constants.isGunStraight = false;
				launcher.SendMessage (evt);
				Assert.True (Constants.isGunStraight);
			}
	}

	/// <summary>
	/// Sneak mode 1 kills in one hit, from 100 to 0. The second hit on the dead enemy neither
	/// lowers health nor counts a second kill.
	/// </summary>
	[Fact]
	public void AnEnemyKilledAndHitAgainIsCountedOnce () {
		Begin ();
		Constants.sneakMode = 1;
		l.weapons[0].enableCollider ();
		Trigger (l.weapons[0], l.enemy);
		Trigger (l.weapons[0], l.enemy);
		Assert.True (l.enemyHealth.isDead && Hp (l.enemy) == 0);
		Assert.Equal (1, Constants.enemieskilledinSession);
	}
}
