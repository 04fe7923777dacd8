/*
 * Tests for enemy patrol and sight, the camera, fight, sling shot, magic wand and panda tutorials,
 * and the SuperMove athletes, each run on a LevelScene advanced through Host. Patrol and Intro
 * build the scene into s and, for Intro, the tutorial into t. The helper asserts To, Next, Ping
 * and AIsOn read those fields, so they need the matching builder to have run first. Enemy, Athlete
 * and Catch wire components by hand. The constructor clears the static Constants and tutorial
 * flags, which would otherwise carry over between tests.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Enemy patrol, athletes and combat tutorials in the level scene.
public class EnemyJobsTests {

	/// <summary>
	/// Set by Patrol, Intro or a test's own LevelScene.Build call. P, To, Next and the builders all
	/// read it.
	/// </summary>
	LevelScene s;
	/// <summary>
	/// Set only by Intro. Ping and AIsOn dereference it, so tests that skip Intro must not call
	/// them.
	/// </summary>
	supermoveintroduction t;

	public EnemyJobsTests () {
		Host.Reset ();
		Constants.gunEquiped = Constants.isMagicStaffEquiped = Constants.isPandaAlive = Constants.isSuperPressedBtn = false;
		Constants.superMoveEnemyCount = Constants.enemieskilledinSession = Constants.tutorialIncremental = 0;
		supermoveintroduction.isPlayerMoveAside = SuperMove.allowToMove = false;
		supermoveintroduction.magicTutorialSteps = 0;
	}

	[Fact]
	public void PatrolWalksThePoints () {
		Patrol ();
		// The agent is expected to stay disabled for the first 1.9 s and to be enabled by 3.5 s,
		// then head for point 0 with Translate at 0.6.
		Host.Run (1.9f);
		Assert.False (s.enemyAgent.enabled);
		Host.Run (1.6f);
		Assert.True (s.enemyAgent.enabled);
		To (0);
		Assert.Equal (0.6f, s.enemyAnim.GetFloat ("Translate"));
		Host.Run (2);
		// Two seconds later the agent speed plus Translate must be 0, meaning the enemy has
		// halted. A further second moves its destination on to point 1 without the enemy reaching
		// point 0.
		Assert.Equal (0f, s.enemyAgent.speed + s.enemyAnim.GetFloat ("Translate"));
		To (0);
		Host.Run (1);
		To (1);
		// Arriving at point 1 leads to point 2, and arriving at point 2 leads back to point 0.
		Next (2);
		Next (0);
	}

	[Fact]
	public void PlayerInSight () {
		Patrol ();
		EnemyPetrol p = s.enemyPetrol;
		// A civilian ignores the player and a non-player collider is ignored too. A soldier keeps
		// CollideToPlayer through the player's exit, while a civilian clears it on exit.
		p.is_civilian = true;
		p.CallOnTriggerEnter (s.playerCollider);
		Assert.False (p.CollideToPlayer);
		p.is_civilian = false;
		p.CallOnTriggerEnter (new GameObject ("Wall").AddComponent<BoxCollider> ());
		Assert.False (p.CollideToPlayer);
		p.CallOnTriggerEnter (s.playerCollider);
		s.enemy.SendMessage ("OnTriggerExit", s.playerCollider);
		Assert.True (p.CollideToPlayer);
		p.is_civilian = true;
		s.enemy.SendMessage ("OnTriggerExit", s.playerCollider);
		Assert.False (p.CollideToPlayer);
	}

	[Fact]
	public void CameraTutorialHold () {
		Patrol ();
		s.enemyAnim.SetFloat ("Translate", 0.6f);
		// Without the CameraTutorial pref, after 1.1 s the tutorial disables the patrol and zeroes
		// Translate. With the pref at 1, a fresh EnemyTutorial must leave the patrol running.
		s.tutorial.gameObject.AddComponent<EnemyTutorial> ();
		Host.Run (1.1f);
		Assert.False (s.enemyPetrol.enabled);
		Assert.Equal (0f, s.enemyAnim.GetFloat ("Translate"));
		s.enemyPetrol.enabled = true;
		PlayerPrefs.SetInt ("CameraTutorial", 1);
		s.tutorial.gameObject.AddComponent<EnemyTutorial> ();
		Host.Run (1.1f);
		Assert.True (s.enemyPetrol.enabled);
	}

	[Fact]
	public void FightTutorialCatches () {
		s = LevelScene.Build (Constants.fightTutorialLevel);
		BoxCollider c = Catch ();
		// Enabling enemies turns the catch collider on, and a disabled catch is turned back on the
		// next frame.
		s.spawnManager.EnableEnemiesAndKids ();
		Assert.True (c.enabled);
		c.enabled = false;
		Host.Step ();
		Assert.True (c.enabled);
		c.SendMessage ("OnTriggerEnter", s.playerCollider);
		// Two entries by the player must count only once.
		c.SendMessage ("OnTriggerEnter", s.playerCollider);
		Assert.Equal (1, Constants.tutorialIncremental);
		// With Selected_Level 7 the new catch must be switched off by the next frame, and a forced
		// entry must not add to the count.
		Constants.Selected_Level = 7;
		c = Catch ();
		Host.Step ();
		Assert.False (c.enabled);
		c.enabled = true;
		c.SendMessage ("OnTriggerEnter", s.playerCollider);
		Assert.Equal (1, Constants.tutorialIncremental);
	}

	[Fact]
	public void SlingShotTutorial () {
		// The enemies are placed at z -3, near enough to gather. GatherGivesUp uses -30 to see the
		// gathering time out.
		Intro (Constants.superMoveTutorial, -3);
		Host.Run (1.1f);
		Assert.False (On (t.punchButton) || On (t.kickButton) || On (t.spearButton) || On (s.firingJoystick));
		Assert.Equal ("Pick up the Sling Shot", t.TutorialMsg.text);
		Constants.gunEquiped = true;
		Host.Step ();
		Assert.True (On (t.gunPickUpColliders) && On (t.forcedTutorialColliders));
		// Once the sling shot is equipped, the pick-up and forced colliders show, and a ping slows
		// the enemies to 0.6 and makes them follow.
		Ping (0.6f);
		Assert.True (On (t.HandAnim));
		Assert.False (On (s.tutorial.blackScreen));
		Host.Run (2.5f);
		Assert.Equal (2, Constants.superMoveEnemyCount);
		Assert.True (On (s.tutorial.blackScreen));
		// Two kills end the tutorial: the joystick is released, the forced colliders are hidden
		// and the sling shot tutorial is stored as 1.
		Constants.enemieskilledinSession = 2;
		Host.Run (0.6f);
		Assert.False (s.player.JamJoystick || On (t.forcedTutorialColliders));
		Assert.Equal (1, PreferenceManager.getSuperMovetutorial ());
		AIsOn ();
		// Afterwards only the enemies that are not super-move enemies get their collider enabled
		// and line of sight shown.
		foreach (GameObject e in t.enemies)
			Assert.Equal (!G<HealthController> (e).is_superMoveEnemy, G<BoxCollider> (e).enabled && On (G<AIController> (e).lineofsight));
	}

	[Fact]
	public void MagicWandTutorial () {
		Intro (Constants.MagicMoveTutoral, -3);
		t.isSuperMoveTutorail = true;
		Host.Run (2);
		Assert.True (On (t.SuperMoveCollider));
		Assert.Equal ("Pick up the Magic Wand", t.TutorialMsg.text);
		Constants.isMagicStaffEquiped = true;
		Host.Step ();
		Ping (0.6f);
		// The hold sound plays while the enemies follow. After 3 s more, the super move button and
		// its pointer appear.
		Assert.True (t.holdSound.isPlaying);
		Host.Run (3);
		Assert.True (On (t.SuperMoveButton) && On (t.SuperMovePointer));
		Assert.Equal ("Press super move button. To Slow Down Athletes", t.TutorialMsg.text);
		Constants.isSuperPressedBtn = true;
		Host.Run (1);
		// Pressing the button hides the pointer, releases the joystick, turns off enemies[0]'s AI
		// and stores the magic tutorial as 1.
		Assert.False (On (t.SuperMovePointer) || s.player.JamJoystick || G<AIController> (t.enemies[0]).enabled);
		Assert.Equal (1, PreferenceManager.getMagicMovetutorial ());
		Assert.True (On (t.forcedTutorialColliders));
		// The forced colliders stay up until the player has moved aside; after that every AI runs
		// and enemies[0] leaves tutorial mode.
		supermoveintroduction.isPlayerMoveAside = true;
		Host.Step ();
		Assert.False (On (t.forcedTutorialColliders));
		AIsOn ();
		Assert.False (G<AIController> (t.enemies[0]).is_tutorial);
	}

	[Fact]
	public void PandaTutorial () {
		Intro (Constants.pandaLevel, -3);
		t.isPandaTutorial = true;
		Host.Run (1.1f);
		// The panda button stays hidden until the ping. 2.5 s after it, the black screen, button
		// and pointing hand are shown.
		Assert.False (On (t.pandaButton));
		t.pingTutorial = true;
		Host.Run (2.5f);
		Assert.True (On (s.tutorial.blackScreen) && On (t.pandaButton) && On (t.pandaButtonTutorialHand));
		Assert.Equal ("Press Panda Button for help", t.TutorialMsg.text);
		Constants.isPandaAlive = true;
		Host.Step ();
		// A live panda hides the hand and releases the joystick, yet the panda tutorial pref must
		// stay 0.
		Assert.False (On (t.pandaButtonTutorialHand) || s.player.JamJoystick);
		AIsOn ();
		Assert.Equal (0, PreferenceManager.GetPandaTutorial ());
	}

	[Fact]
	public void FinishedOrUnscriptedTutorial () {
		// With the sling shot tutorial already done, the enemy holder is shown at once, no message
		// appears and a ping only turns the AIs back on.
		PreferenceManager.setSuperMoveTutorial ();
		Intro (Constants.superMoveTutorial, -3);
		Host.Run (1.1f);
		Assert.True (On (t.supermoveEnemies));
		Assert.False (On (t.TutorialMsg.gameObject));
		t.pingTutorial = true;
		Host.Step ();
		AIsOn ();
		t.isTutorial = false;
		s.firingJoystick.SetActive (false);
		// When isTutorial is false, a ping must still re-enable the firing joystick and, with
		// isSuperMoveTutorail, the super move button; the follow speed is then 0.55.
		Ping (0.55f);
		Assert.True (On (s.firingJoystick));
		t.isSuperMoveTutorail = true;
		t.SuperMoveButton.SetActive (false);
		Ping (0.55f);
		Assert.True (On (t.SuperMoveButton));
	}

	[Fact]
	public void AthletesRun () {
		s = LevelScene.Build (Constants.MagicMoveTutoral);
		GameObject e = Enemy (null, 2, 0, true);
		NavMeshAgent a = G<NavMeshAgent> (e);
		// Before allowToMove the agent has no distance to cover and Translate is 0.
		Host.Run (1);
		Assert.Equal (0f, a.remainingDistance + G<Animator> (e).GetFloat ("Translate"));
		SuperMove.allowToMove = true;
		Host.Run (1);
		// With the agent at speed 1 heading for (2, 0, 20), one second must carry the athlete
		// about 1 unit in z, from 0 to between 0.9 and 1.1, with Translate at 1.
		Assert.Equal (G<SuperMove> (e).target.position, a.destination);
		Assert.Equal (1f, G<Animator> (e).GetFloat ("Translate"));
		Assert.InRange (e.transform.position.z, 0.9f, 1.1f);
	}

	[Fact]
	public void AthleteStopMoveAside () {
		s = LevelScene.Build (Constants.MagicMoveTutoral);
		GameObject[] es = { Enemy (null, -1, 5, true), Enemy (null, 1, 5, true) };
		AtheleDeathController d = Athlete (true);
		// magicTutorialSteps is set to 1 before the stop trigger fires.
		supermoveintroduction.magicTutorialSteps = 1;
		SuperMove.allowToMove = true;
		Host.Step ();
		// The first athlete body to hit the stop trigger freezes every athlete: allowToMove goes
		// off, the wall collider is disabled, the text and hand are shown, and each agent and
		// animator stops.
		d.SendMessage ("OnTriggerEnter", Body (es[0]));
		Assert.False (SuperMove.allowToMove || d.stopColider.enabled);
		Assert.Equal ("Move aside to avoid Athlete", d.tutorialText.text);
		Assert.True (On (d.hand));
		foreach (GameObject e in es) {
			Assert.False (G<Animator> (e).speed > 0 || G<NavMeshAgent> (e).enabled);
			// The agent speed and SuperMove are spoiled on purpose here, so that the checks below
			// show the release restores them rather than leaving them as they were.
			G<NavMeshAgent> (e).speed = 0;
			G<SuperMove> (e).enabled = false;
		}
		// After the player enters, the next body entry must restore SuperMove, the agents at speed
		// 1 and the animators at speed 1. It must also hide the hand, text and bloom and set both
		// move flags.
		d.SendMessage ("OnTriggerEnter", s.playerCollider);
		d.SendMessage ("OnTriggerEnter", Body (es[1]));
		foreach (GameObject e in es) {
			Assert.True (G<SuperMove> (e).enabled && G<NavMeshAgent> (e).enabled && G<NavMeshAgent> (e).speed == 1 && G<Animator> (e).speed == 1);
		}
		Assert.False (On (d.hand) || d.tutorialText.enabled || d.camBloom.enabled);
		Assert.True (supermoveintroduction.isPlayerMoveAside && SuperMove.allowToMove);
	}

	[Fact]
	public void AthleteDies () {
		s = LevelScene.Build (Constants.MagicMoveTutoral);
		GameObject e = Enemy (null, 0, 5, true);
		G<superMoveFollow> (e).enabled = true;
		AtheleDeathController d = Athlete (false);
		Host.Step ();
		// A death trigger stops SuperMove and the follow, shows the death stars, plays the sound
		// and sets the animator to State 2 with DeathType 1.
		d.SendMessage ("OnTriggerEnter", Body (e));
		Assert.False (G<SuperMove> (e).enabled || G<superMoveFollow> (e).enabled);
		HealthController h = G<HealthController> (e);
		Assert.True (On (h.deathStars) && h.deathSound.isPlaying);
		Assert.Equal (2, G<Animator> (e).GetInteger ("State"));
		Assert.Equal (1, G<Animator> (e).GetInteger ("DeathType"));
	}

	[Fact]
	public void AlertEndsPatrolForGood () {
		Patrol ();
		GameObject twin = Object.Instantiate (s.enemy);
		Host.Run (3.5f);
		// One enemy is alerted and the twin gets superMoveStop, each for 0.6 s. Afterwards both
		// must sit at point 0 with speed 2 for 3 s, showing the patrol does not resume.
		s.enemyAI.isAlert = G<EnemyPetrol> (twin).superMoveStop = true;
		Host.Run (0.6f);
		s.enemyAI.isAlert = G<EnemyPetrol> (twin).superMoveStop = false;
		foreach (GameObject e in new[] { s.enemy, twin }) {
			e.transform.position = P (0);
			Host.Run (3);
			Assert.Equal (P (0), G<NavMeshAgent> (e).destination);
			Assert.Equal (2f, G<NavMeshAgent> (e).speed);
		}
	}

	[Fact]
	public void CivilianNeverRepeatsPoint () {
		Patrol ();
		s.enemyPetrol.is_civilian = true;
		// With only two points, a civilian must alternate between them and never pick the point it
		// is standing on.
		s.enemyPetrol.points = new[] { s.patrolPoints[0], s.patrolPoints[1] };
		Host.Run (3.5f);
		To (0);
		Host.Run (3);
		To (1);
		Next (0);
		Next (1);
	}

	[Fact]
	public void GatherGivesUp () {
		Intro (Constants.superMoveTutorial, -30);
		Host.Run (1.1f);
		t.pingTutorial = true;
		// With the enemies 30 units back, 6 s after the ping the black screen is still off. Two
		// seconds later it appears with no enemy counted.
		Host.Run (6);
		Assert.False (On (s.tutorial.blackScreen));
		Host.Run (2);
		Assert.True (On (s.tutorial.blackScreen));
		Assert.Equal (0, Constants.superMoveEnemyCount);
	}

	void Patrol () {
		s = LevelScene.Build ();
		// Patrol tests start here; the agent then stays off for a time (see PatrolWalksThePoints).
		s.spawnManager.EnableEnemiesAndKids ();
	}

	Vector3 P (int i) { return s.patrolPoints[i].position; }

	void To (int i) { Assert.Equal (P (i), s.enemyAgent.destination); }

	// Puts the enemy on its destination (its walk is not EnemyPetrol's).
	void Next (int i) {
		s.enemy.transform.position = s.enemyAgent.destination;
		Host.Run (2);
		// Two seconds at the point are expected to be enough for the next destination to be
		// chosen.
		To (i);
	}

	BoxCollider Catch () {
		// The catch is an active child of the enemy with its trigger disabled, so a test can see
		// whether tutorialEnemyCatch turns it on.
		BoxCollider c = Child (s.enemy, "Catch", true).AddComponent<BoxCollider> ();
		c.isTrigger = true;
		c.enabled = false;
		c.gameObject.AddComponent<tutorialEnemyCatch> ();
		return c;
	}

	// Wired as the inspector would.
	void Intro (int level, float z) {
		s = LevelScene.Build (level);
		t = new GameObject ("Intro").AddComponent<supermoveintroduction> ();
		// Every public GameObject field gets its own new root object named after it; those ending
		// in Button start active and the rest inactive.
		foreach (FieldInfo f in typeof (supermoveintroduction).GetFields ())
			if (f.FieldType == typeof (GameObject))
				f.SetValue (t, Child (null, f.Name, f.Name.EndsWith ("Button")));
		t.firingJoystick = s.firingJoystick;
		t.TutorialMsg = new GameObject ("Msg").AddComponent<Text> ();
		t.holdSound = t.gameObject.AddComponent<AudioSource> ();
		t.playerController = s.player;
		t.isTutorial = true;
		// The enemies are children of the inactive supermoveEnemies holder, so they stay inactive
		// in the hierarchy until the tutorial shows it. The first is a plain enemy at x -1 and the
		// second a super-move enemy at x 1.
		t.enemies = new[] { Enemy (t.supermoveEnemies, -1, z, false), Enemy (t.supermoveEnemies, 1, z, true) };
		// The joystick starts jammed so the tests can check which step releases it.
		s.player.JamJoystick = true;
	}

	static GameObject Enemy (GameObject holder, float x, float z, bool super) {
		// Built inactive and activated only at the end, after every field below is wired.
		GameObject e = Child (holder, "Enemy", false);
		e.tag = Constants.TANK3D_TAG_ENEMY;
		e.transform.position = new Vector3 (x, 0, z);
		e.AddComponent<NavMeshAgent> ().speed = 1;
		e.AddComponent<BoxCollider> ().enabled = false;
		// Speed 0 makes the 0.6 or 0.55 set by a ping visible in Ping.
		e.AddComponent<EnemyPetrol> ().movementSpeed = 0;
		HealthController h = e.AddComponent<HealthController> ();
		h.superfollow = e.AddComponent<superMoveFollow> ();
		h.superfollow.enabled = false;
		h.is_superMoveEnemy = super;
		h.deathStars = Child (e, "Stars", false);
		h.deathSound = e.AddComponent<AudioSource> ();
		AIController ai = e.AddComponent<AIController> ();
		ai.Anim = e.AddComponent<Animator> ();
		ai.is_tutorial = true;
		ai.lineofsight = Child (e, "Sight", false);
		// The SuperMove target is a fresh active object at (x, 0, 20), straight ahead in +z from
		// the enemy.
		e.AddComponent<SuperMove> ().target = Child (null, "Goal", true).transform;
		G<SuperMove> (e).target.position = new Vector3 (x, 0, 20);
		// Body is the active enemyColider-tagged child that athlete triggers receive; the Body
		// helper finds it by name.
		Child (e, "Body", true).AddComponent<CapsuleCollider> ().tag = "enemyColider";
		e.SetActive (true);
		return e;
	}

	static Collider Body (GameObject e) { return G<Collider> (e.transform.FindChild ("Body").gameObject); }

	AtheleDeathController Athlete (bool stop) {
		GameObject g = Child (null, "Trigger", true);
		g.AddComponent<BoxCollider> ().isTrigger = true;
		AtheleDeathController d = g.AddComponent<AtheleDeathController> ();
		// A trigger is either a stop trigger or a death trigger, never both.
		d.stop = stop;
		d.death = !stop;
		d.stopColider = Child (g, "Wall", true).AddComponent<BoxCollider> ();
		d.tutorialText = Child (g, "Text", true).AddComponent<Text> ();
		d.hand = Child (g, "Hand", false);
		d.camBloom = s.camera.gameObject.AddComponent<BloomAndFlares> ();
		return d;
	}

	static GameObject Child (GameObject parent, string name, bool active) {
		GameObject g = new GameObject (name);
		g.SetActive (active);
		// Unity's bool conversion of an object skips a null parent, leaving the object at the
		// scene root.
		if (parent)
			g.transform.SetParent (parent.transform, false);
		return g;
	}

	/// <summary>
	/// Reads the object's own flag only; an active child of an inactive holder still counts as on.
	/// </summary>
	static bool On (GameObject g) { return g.activeSelf; }

	static T G<T> (GameObject g) where T : class { return g.GetComponent<T> (); }

	// The enemies slow down and follow.
	void Ping (float speed) {
		// After one frame, each enemy's AI must be off and superMoveFollow enabled and started,
		// with movementSpeed equal to speed.
		t.pingTutorial = true;
		Host.Step ();
		foreach (GameObject e in t.enemies) {
			Assert.Equal (speed, G<EnemyPetrol> (e).movementSpeed);
			Assert.True (!G<AIController> (e).enabled && G<superMoveFollow> (e).enabled && G<superMoveFollow> (e).startFollow);
		}
	}

	void AIsOn () {
		foreach (GameObject e in t.enemies)
			Assert.True (G<AIController> (e).enabled);
	}
}
