/*
 * Checks the player controller's jobs on a built level: stick movement and climbing, firing, melee
 * animation events, the super move, freeze magic, tools, doors, fire fighting and poses. The
 * constructor clears the static flags in Constants (aliased C) and related classes, since statics
 * outlive a test. L builds the level and steps one frame so Start has run before any check. Input
 * goes through CnInputManager axes, one frame at a time, and M sends messages by name, as
 * animation events or buttons would. Dispose runs after each test and fails it if Host.Log holds
 * an exception or error line.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using C = Constants;

// The player's jobs (Controller3DExample, TrySelection) on the example's level scene.
public class PlayerJobsTests : System.IDisposable {

	/// <summary>
	/// s, p and a are filled by L, so tests read them only after calling it.
	/// </summary>
	LevelScene s;
	Controller3DExample p;
	Animator a;

	public PlayerJobsTests () {
		Host.Reset ();
		C.enableControls = C.AttackEnabled = true;
		C.isHangingWithObject = C.isladder = C.isPipeClimb = C.isClimbingDown = C.isPlayerSittingOnChair = C.canStandUp = C.isPlayerDizzy = C.inTruck = C.isInfiringState = C.isTimerShown = C.isTourchUsing = C.InDoorCollider = C.firsttimedoorunlocked = C.isSuperPressedBtn = SpawnPanda.enableLittlePanda = tutorialScripts.isLion = false;
		C.FileCutRemains = C.tutorialIncremental = C.magicMoveCount = PlayerCustomizeSelectPlayer.playerNum = 0;
	}

	// The level as the level select opens it; its first frame runs Start.
	void L (int level = 7) {
		s = LevelScene.Build (level);
		p = s.player;
		a = s.playerAnim;
		Host.Step ();
	}

	/// <summary>
	/// v may be null for messages that take no argument.
	/// </summary>
	void M (string m, object v = null) => p.gameObject.SendMessage (m, v);
	// The touch screen holds a stick for one frame.
	static void Stick (float x, float y, string h = "Horizontal", string v = "Vertical") {
		// Two axes are set, then one frame runs so the controller reads them.
		CnInputManager.SetAxis (h, x);
		CnInputManager.SetAxis (v, y);
		Host.Step ();
	}
	/// <summary>
	/// The firing stick uses its own axis pair, FiringX and FiringY.
	/// </summary>
	static void Fire (float x, float y) => Stick (x, y, "FiringX", "FiringY");
	float F (string n) => a.GetFloat (n);
	int I (string n) => a.GetInteger (n);
	bool B (string n) => a.GetBool (n);
	/// <summary>
	/// The range is inclusive: e ± t, with t defaulting to 0.05.
	/// </summary>
	static void Near (float e, float v, float t = 0.05f) => InRange (v, e - t, e + t);
	/// <summary>
	/// The difference is wrapped into -180 to 180 before checking it within 1°. For example, e = 0
	/// and v = 359.5 give (359.5 + 540) % 360 - 180 = -0.5, which passes.
	/// </summary>
	static void Ang (float e, float v) => Near (0, (v - e + 540) % 360 - 180, 1);
	void Yaw (float e) => Ang (e, p.transform.eulerAngles.y);
	/// <summary>
	/// Each object adds one digit, 1 if active and 0 if not, in argument order. Three objects give
	/// a string such as "110".
	/// </summary>
	static string On (params GameObject[] g) => string.Concat (g.Select (o => o.activeSelf ? 1 : 0));
	// cond turns true at t seconds from now, not before.
	static void At (float t, System.Func<bool> cond) {
		// The two runs add up to exactly t, so the next step starts from t.
		Host.Run (t - 0.05f);
		False (cond ());
		Host.Run (0.05f);
		True (cond ());
	}
	// No test logs a script exception or an error.
	public void Dispose () => DoesNotContain (Host.Log, l => l.StartsWith ("Exception") || l.StartsWith ("Error"));

	static GameObject G (string n) => new GameObject (n);

	// An enemy on the level at z.
	static AIController Foe (float z) {
		// The tag, collider, health and AI let the player's kill range and magic treat this object
		// as an enemy.
		GameObject g = G ("Foe");
		g.tag = C.TANK3D_TAG_ENEMY;
		g.transform.position = new Vector3 (0, 0, z);
		g.AddComponent<CapsuleCollider> ();
		g.AddComponent<HealthController> ();
		return g.AddComponent<AIController> ();
	}

	[Fact]
	public void TurnsAndWalksWithTheStick () {
		L (1);
		// (0.8, 0.8) points at 45° and walks at Translate 5.9.
		Stick (0.8f, 0.8f);
		Yaw (45);
		Equal (1, I ("State"));
		Near (5.9f, F ("Translate"));
		Stick (0, 1);
		Equal (1, I ("State"));
		// (0, 0.3) is too weak to walk: State drops to 0 and camera follow is disabled.
		Stick (0, 0.3f);
		Equal (0, I ("State"));
		Equal (Follow.ObjecState.DISABLED, s.follow.State);
		// (0.1, 0.1) points at 45° but is weak, so the player keeps the yaw 0 left by the (0, 1)
		// push.
		Stick (0.1f, 0.1f);
		Yaw (0);
		// Each of these three messages turns the player from identity to face Vector3.right, which
		// is yaw 90°.
		foreach (string m in new[] { "MoveWithEvent", "FaceDirection", "FireRotation" }) {
			p.transform.rotation = Quaternion.identity;
			M (m, Vector3.right);
			Yaw (90);
		}
		// While attacking, Update no longer restarts the turn: the offset is added once.
		p.joyStickOffset = 90;
		p.isAttacking = true;
		M ("FaceDirection", Vector3.forward);
		Host.Step ();
		Yaw (90);
	}

	[Fact]
	public void StickMagnitudeSetsTranslate () {
		L ();
		// Magnitude 0.3 gives 0, 0.5 gives 3 and 1 gives 5.9. The (0.8, 0.8) stick above has
		// magnitude about 1.13 and also gives 5.9.
		foreach (var (m, t) in new[] { (0.3f, 0f), (0.5f, 3f), (1f, 5.9f) }) {
			Stick (0, m);
			Near (t, F ("Translate"));
		}
	}

	[Fact]
	public void StandsUpFromTheChair () {
		L ();
		// While seated, the stick still drives Translate.
		C.isPlayerSittingOnChair = true;
		Stick (0, 1);
		Near (5.9f, F ("Translate"));
		// When standing is allowed, one frame starts PlayerStandUp, jams the joystick and zeroes
		// Translate. The seat is released at 1.5 s.
		C.canStandUp = true;
		Host.Step ();
		True (B ("PlayerStandUp") && p.JamJoystick && F ("Translate") == 0);
		At (1.5f, () => !p.JamJoystick && !C.isPlayerSittingOnChair);
	}

	void Climb (float y, int k, float v) {
		Stick (0, y);
		// Constraints are compared as Unity's flag values: 112 is FreezeRotation, 122 is
		// FreezeRotation plus position X and Z, and 126 is FreezeAll.
		Equal (k, (int)s.playerBody.constraints);
		Near (v, F (C.isladder ? "MoveWithLadder" : "MoveWithPipes"));
	}

	[Fact]
	public void ClimbsLadderAndPipe () {
		L (C.ladderTutorialLevel);
		C.isHangingWithObject = C.isladder = true;
		// On the ladder, up moves at 3, standing still adds the X and Z locks, and pushing down
		// frees the body but gives 0.
		Climb (0.5f, 112, 3);
		Climb (0, 122, 0);
		Climb (-0.5f, 112, 0);
		C.isladder = false;
		C.isPipeClimb = true;
		// On the pipe, 0.8 up moves at 4.8, and standing still freezes everything.
		Climb (0.8f, 112, 4.8f);
		Climb (0, 126, 0);
		// On level 2, climbStep gates direction: step 1 allows only up, step 2 only down at -3,
		// and step 0 neither.
		C.Selected_Level = 2;
		foreach (var (step, y, k, v) in new[] { (1, 0.8f, 112, 4.8f), (2, 0.8f, 126, 0), (2, -0.5f, 112, -3), (1, -0.5f, 126, 0), (0, 0.8f, 126, 0) }) {
			tutorialScripts.climbStep = step;
			Climb (y, k, v);
		}
	}

	[Fact]
	public void FiresTheGun () {
		s = LevelScene.Build (1);
		s.gun.SetActive (true);
		// On level 1 the first frame hides the gun and the firing joystick, even though the gun
		// was switched on.
		Host.Step ();
		False (s.gun.activeSelf || s.firingJoystick.activeSelf);
		Host.Reset ();
		L (4);
		// The first is too hurt to react.
		GameObject[] civ = { G ("Civilian"), G ("Civilian") }, sight = { G ("sightviewSprite"), G ("sightviewSprite") };
		for (int i = 0; i < 2; i++) {
			civ[i].AddComponent<Animator> ();
			civ[i].AddComponent<EnemiesType> ().isCivilian = true;
			civ[i].AddComponent<HealthController> ().health = 1 + i;
			sight[i].transform.SetParent (civ[i].transform);
		}
		// A second of firing diagonally draws the gun, turns the player to 45° and leaves five
		// bullets. The first civilian's sight stays on, the second's goes off, and only the second
		// gets a civilianAlert of 1 or 2.
		Fire (1, 1);
		Host.Run (1);
		True (s.gun.activeSelf && B ("fire"));
		Yaw (45);
		Equal (5, Object.FindObjectsOfType<Bullet> ().Length);
		Equal ("10", On (sight));
		Equal (0, civ[0].GetComponent<Animator> ().GetInteger ("civilianAlert"));
		InRange (civ[1].GetComponent<Animator> ().GetInteger ("civilianAlert"), 1, 2);
		// Releasing the stick holsters the gun, hides the little panda and mutes the firing sound.
		Fire (0, 0);
		False (s.gun.activeSelf || B ("fire") || p.littlePanda.activeSelf || !p.firingSound.mute);
		Fire (0, 0.1f);
		// With controls off, a full push on the firing stick does nothing.
		C.enableControls = false;
		Fire (0, 1);
		False (s.gun.activeSelf || B ("fire"));
		C.enableControls = true;
		// Holding fire with the fire thrower for half a second shows a throwCount of 30. The water
		// gun shows 1 after a single frame and hides the fire gun.
		p.hasFireThrower = true;
		Host.Run (0.5f);
		True (p.fireGun.activeSelf && B ("fire") && p.fireThrower.throwCount == 30);
		Fire (0, 0);
		p.hasFireThrower = false;
		p.hasWaterGun = true;
		Fire (0, 1);
		True (p.waterGun.activeSelf && !p.fireGun.activeSelf && p.waterThrower.throwCount == 1);
		// These two messages are checked only for logging no exception or error.
		M ("FiringJoyStickControl");
		M ("CivilianHandsUpEvent");
	}

	[Fact]
	public void FiringLevelRules () {
		L (C.bankLevel);
		// The flag is set after the level's first frame, and one more frame runs before firing.
		SpawnPanda.enableLittlePanda = true;
		Host.Step ();
		Fire (0, 1);
		Host.Run (1.5f);
		// On the bank level, firing for 1.5 s shows the timer at 59 and hides the bat and panda
		// until release.
		True (s.timer.activeSelf && s.hud.timeLeft == 59);
		False (p.bat.activeSelf || p.littlePanda.activeSelf);
		Fire (0, 0);
		True (p.bat.activeSelf && p.littlePanda.activeSelf);
		s.timer.SetActive (false);
		// Once the timer is hidden, firing again neither reshows it nor the bat.
		Fire (0, 1);
		False (s.timer.activeSelf || p.bat.activeSelf);
	}

	[Fact]
	public void DrawsAndHolstersGunOrSlingshot () {
		L ();
		p.GunNum = 2;
		M ("EnableGun");
		True (s.gun.activeSelf);
		p.fireGun.SetActive (true);
		p.waterGun.SetActive (true);
		M ("DisableGun");
		// The five digits are the two dummy guns, then the gun, fire gun and water gun. After
		// holstering with GunNum 2, only the second dummy stays on.
		Equal ("01000", On (p.switchFiring.dummyGuns) + On (s.gun, p.fireGun, p.waterGun));
		p.hasSlingShot = true;
		M ("EnableGun");
		True (p.slingShot.activeSelf && p.slingShotLaser.activeSelf && B ("readySlingShot") && !s.gun.activeSelf);
		M ("DisableGun");
		True (B ("throwSlingShot") && !p.slingShotLaser.activeSelf);
		// Holstering the slingshot launches a BulletController along the player's forward at speed
		// 10.
		Equal (new Vector3 (0, 0, 10), Object.FindObjectOfType<BulletController> ().GetComponent<Rigidbody> ().velocity);
	}

	[Fact]
	public void MeleeAnimationEvents () {
		L ();
		Same (s.weapons[0], s.eventReceiver.weapon);
		a.SetInteger ("AttackType", 9);
		// With no enemy in the kill range, the strangle start leaves Attacking off and AttackType
		// untouched.
		M ("OnStrangleAtackStart");
		False (B ("Attacking"));
		Equal (9, I ("AttackType"));
		AIController foe = Foe (1);
		// The foe at z = 1 is fed to the kill range, so the starts below count as real attacks.
		s.killRange.gameObject.SendMessage ("OnTriggerEnter", foe.GetComponent<Collider> ());
		foreach (var (e, t) in new[] { ("OnAtack", 0), ("OnKickAtack", 1), ("OnDownDefense", 2), ("OnStabAtack", 5), ("OnStrangleAtack", 6) }) {
			a.SetInteger ("AttackType", 9);
			a.SetFloat ("AttackVal", 1);
			M (e + "Start");
			True (B ("Attacking"));
			Equal (t, I ("AttackType"));
			// The stab attack ends through OnAtackEnd, and each end clears Attacking and zeroes
			// AttackVal.
			M ((e == "OnStabAtack" ? "OnAtack" : e) + "End");
			False (B ("Attacking"));
			Equal (0f, F ("AttackVal"));
		}
		True (foe.GetComponent<HealthController> ().isDead && s.hands[2].activeSelf);
		C.AttackEnabled = false;
		// With attacks disabled, a start changes nothing: AttackType keeps 6 from the strangle.
		M ("OnStabAtackStart");
		Equal (6, I ("AttackType"));
		M ("OnAtackStart");
		// While attacking, and again once dead, the stick no longer turns the player.
		Stick (1, 0);
		Yaw (0);
		M ("OnAtackEnd");
		p.isDead = true;
		Host.Step ();
		Yaw (0);
		// Fifty calls must give exactly the values 1 and 4, each at least once.
		Equal (new[] { 1, 4 }, Enumerable.Range (0, 50).Select (i => p.RandomKick ()).Distinct ().OrderBy (k => k));
		M ("UpdateWeapon", 1);
		True (s.weapons[1].gameObject.activeSelf);
		Same (s.weapons[1], s.eventReceiver.weapon);
		M ("ThrowSpearDisable");
	}

	[Fact]
	public void SuperMove () {
		L ();
		var box = new[] { p.ComboButton, p.PunchButton, p.SuperMoveButton }.Select (b => b.GetComponent<BoxCollider> ()).ToArray ();
		s.tutorial.blackScreen.SetActive (true);
		M ("OnSuperMoveStart");
		// The super move disables all three button colliders, hides the black screen and hand
		// hint, and locks the joystick.
		False (box.Any (b => b.enabled) || s.tutorial.blackScreen.activeSelf || p.HandAnim.activeSelf || s.joystick.enabled);
		True (s.hands[3].activeSelf && B ("Attacking") && p.superMoveSound.isPlaying && I ("AttackType") == 3);
		Same (s.hands[3].GetComponent<WeaponCollisionCheck> (), s.eventReceiver.weapon);
		// At 1 s the attack ends and the joystick, combo and punch return. The super move button
		// returns 9.1 s after that.
		At (1, () => !B ("Attacking") && s.joystick.enabled && box[0].enabled && box[1].enabled);
		At (9.1f, () => box[2].enabled);
	}

	[Fact]
	public void FreezesEnemies () {
		L (C.MagicMoveTutoral);
		AIController near = Foe (10), far = Foe (30);
		// Controls are switched off first so DisableStaffObject can be seen turning them back on.
		C.enableControls = false;
		M ("FreezeEnemies");
		True (p.magicWand.activeSelf && p.freezeOund.gameObject.activeSelf && p.freezeMagic.activeSelf && B ("freezeEnemy") && C.isSuperPressedBtn);
		// At 2 s the magic count is 1 and only the foe at z = 10 is frozen, not the one at z = 30.
		// Bloom and sound follow at 4 s, and bloom ends at 14 s.
		At (2, () => C.magicMoveCount == 1 && near.isFrozen && !far.isFrozen);
		At (2, () => p.camBloom.enabled && p.freezeSound.isPlaying);
		At (10, () => !p.camBloom.enabled);
		M ("DisableStaffObject");
		False (p.magicWand.activeSelf || p.freezeOund.gameObject.activeSelf || !C.enableControls);
		M ("EnableMagicParticles");
		// The magic particles switch off one second after being enabled.
		At (1, () => !p.magicParticles.activeSelf);
		M ("MagicPartilce");
		True (p.freezeOund.isPlaying);
	}

	[Fact]
	public void PullsPushesAndThrowsTheSink () {
		L ();
		M ("OnPull");
		// Without the sink in hand, pulling plays no sound. The pull flag lasts 1 s, and the push
		// flag lasts 2 s.
		True (B ("Pull") && C.PullButtonPressed && !s.pullPushSound.isPlaying);
		At (1, () => !C.PullButtonPressed);
		p.is_sink_in_hand = true;
		M ("OnPull");
		M ("OnPush");
		True (s.pullPushSound.isPlaying && B ("Push") && C.PushButtonPressed);
		At (2, () => !C.PushButtonPressed);
		p.transform.rotation = Quaternion.Euler (0, 90, 0);
		GameObject sink = p.sinktohide = G ("Sink");
		sink.transform.SetParent (p.transform);
		sink.AddComponent<BoxCollider> ();
		Rigidbody r = sink.AddComponent<Rigidbody> ();
		r.useGravity = false;
		// Ending the pull detaches the sink, turns its gravity on and throws it along the player's
		// forward. At yaw 90° that is (2000, 0, 0).
		M ("OnSinkPullEnd");
		True (sink.transform.parent == null && r.useGravity);
		Equal (p.transform.forward * 2000, r.velocity);
	}

	[Fact]
	public void ClimbsOver () {
		L ();
		Transform point = p.ClimbDownPoint = G ("ClimbDownPoint").transform;
		point.position = new Vector3 (0, 0.5f, 2);
		point.rotation = Quaternion.Euler (0, 90, 0);
		M ("OnClimb");
		// Climbing disables the agent and the joystick.
		True (B ("Climb") && !s.playerAgent.enabled && !s.joystick.enabled);
		// By 3 s the player is at the point's height of 0.5, by 3.5 s control returns facing 90°,
		// and by 4.5 s the player stands on the point.
		Host.Run (3);
		Near (0.5f, p.transform.position.y);
		At (0.5f, () => s.playerAgent.enabled && s.joystick.enabled);
		Yaw (90);
		Host.Run (1);
		Equal (point.position, p.transform.position);
	}

	void Pick (string m, string on, float x) {
		// A null m only waits, which reads the tray as it stands. The 1.1 s wait lets the pointer
		// settle before its x is read.
		TrySelection t = p.tray;
		if (m != null)
			t.gameObject.SendMessage (m);
		Host.Run (1.1f);
		// The digits are the seven buttons, a space, then the four weapons.
		Equal (on, On (t.Buttons) + " " + On (t.Weapons));
		Near (x, t.Pointer.transform.localPosition.x);
	}

	[Fact]
	public void SelectsAndUsesTools () {
		L ();
		// The continue message is sent directly, without waiting five seconds.
		s.begin.gameObject.SendMessage ("onMissionContinuePressed");
		Pick (null, "1000000 0000", 168);
		Pick ("OnPushSelection", "0010000 0000", 38.4f);
		Pick ("OnPullSelection", "0100000 0000", 106);
		Pick ("OnRodSelection", "0000100 0010", 172.34f);
		True (p.tray.Weaponicons[2].activeSelf);
		Pick ("OnFileSelection", "0000110 0100", 172.34f);
		Equal ("You can cut the fence \n with the cutter", p.tray.player.EquipedText.text);
		Pick ("OnWrenchSelection", "0000111 0001", 172.34f);
		Pick ("OnKeySelection", "1000111 0000", 172.34f);
		Pick ("OnHammerSelection", "1100111 1000", 172.34f);
		Pick ("OnAttackSelection", "1000000 0010", 168);
		// Each tool action sets the animator bool of the same name.
		foreach (var (m, g) in new[] { ("OnWrench", "Wrench"), ("HitWithRod", "Rod"), ("HitWithHammer", "Hammer"), ("OnJump", "Jump") }) {
			M (m);
			True (B (g));
		}
		// Inside the door collider, filing needs FileCutRemains above 0.
		C.InDoorCollider = true;
		M ("OnFile");
		False (B ("File"));
		C.FileCutRemains = 1;
		M ("OnFile");
		True (B ("File"));
	}

	[Fact]
	public void UnlocksADoor () {
		L (C.KeyTutorialLevel);
		p.JamJoystick = true;
		M ("StartHacking");
		True (B ("enterdoorcode"));
		// Hacking sets enterdoorcode and releases the jammed joystick at 5 s.
		At (5, () => !p.JamJoystick);
		M ("OnDoorUnlocked");
		// With no DoorToUnlock assigned, unlocking does not start the File animation.
		False (B ("File"));
		Rigidbody r = (p.DoorToUnlock = G ("Door")).AddComponent<Rigidbody> ();
		r.constraints = RigidbodyConstraints.FreezeAll;
		M ("DisableControls");
		M ("OnDoorUnlocked");
		True (B ("File"));
		// Three seconds after unlocking, the sound plays, controls return, tutorialIncremental is
		// 1 and the door is unfrozen. Seven seconds later it has swung to yaw 270°.
		At (3, () => p.DoorUnLoadSound.isPlaying && C.firsttimedoorunlocked && C.enableControls && !p.JamJoystick && C.tutorialIncremental == 1 && r.constraints == RigidbodyConstraints.None);
		Host.Run (7);
		Ang (270, r.transform.eulerAngles.y);
		// On level 7 a second unlock leaves tutorialIncremental at 1.
		C.Selected_Level = 7;
		M ("OnDoorUnlocked");
		Host.Run (3);
		Equal (1, C.tutorialIncremental);
	}

	[Fact]
	public void PutsOutFire () {
		L ();
		bool Spray () => s.hands[0].activeSelf && B ("clearFireWithExtinguisher") && p.temp.enabled;
		M ("clearFireWithExtinguisher");
		True (Spray ());
		M ("stopFireWithExtinguisher");
		// Restarting within 0.25 s of a stop keeps the spray going. A final stop clears it 0.5 s
		// later.
		Host.Run (0.25f);
		M ("clearFireWithExtinguisher");
		Host.Run (0.5f);
		True (Spray ());
		M ("stopFireWithExtinguisher");
		At (0.5f, () => !s.hands[0].activeSelf && !B ("clearFireWithExtinguisher") && !p.temp.enabled);
		// The hose switches on and off at once, with no delay.
		M ("clearFireWithHose");
		True (s.hands[1].activeSelf && B ("clearFireWithHose"));
		M ("stopFireWithHose");
		False (s.hands[1].activeSelf || B ("clearFireWithHose"));
		M ("setFireExtinguisherCapacity");
	}

	[Fact]
	public void ControlsAndBasket () {
		L ();
		M ("DisableControls");
		True (p.JamJoystick && !C.enableControls);
		M ("EnableControls");
		True (!p.JamJoystick && C.enableControls);
		Stick (0, 1);
		// Stopping mid-walk jams the joystick and zeroes Translate.
		M ("StopPlayerAnim");
		True (p.JamJoystick && F ("Translate") == 0);
		M ("ReleaseJoystick");
		False (p.JamJoystick);
		M ("StopPlayerAnim");
		M ("ReLivePlayerAnim");
		False (p.JamJoystick);
		s.playerAgent.enabled = s.playerCollider.enabled = false;
		M ("TurnOnPlayerProperties");
		True (s.playerAgent.enabled && s.playerCollider.enabled);
		Transform hand = p.basketInHand.transform, basket = (p.basketInScene = G ("Basket")).transform;
		// The hand is offset to (1, 2, 3) and turned 45°, yet the basket ends at the world origin
		// with yaw 0.
		hand.localPosition = new Vector3 (1, 2, 3);
		hand.localRotation = Quaternion.Euler (0, 45, 0);
		M ("BasketPick");
		True (basket.parent == hand);
		Equal (Vector3.zero, basket.position);
		Ang (0, basket.eulerAngles.y);
		M ("DisableControls");
		M ("throwBasketFn");
		// Throwing the basket restores controls 2 s later.
		At (2, () => C.enableControls && !p.JamJoystick);
	}

	[Fact]
	public void IdleTorchAndRobbery () {
		L ();
		// last starts at 0, outside 1 to 3, so the first pick always differs from it. Each pick
		// returns to 0 after 0.4 s.
		for (int i = 0, last = 0; i < 20; i++) {
			M ("ChangeIdelAnim");
			int v = I ("idleAnim");
			InRange (v, 1, 3);
			NotEqual (last, v);
			last = v;
			At (0.4f, () => I ("idleAnim") == 0);
		}
		M ("ChangeAnimDelay");
		// ChangeAnimDelay picks a nonzero idle after 0.6 s.
		At (0.6f, () => I ("idleAnim") != 0);
		// The torch appears only while C.isTourchUsing is set.
		M ("enableTorchModule");
		False (p.Torch.activeSelf || B ("isHoldingTourch"));
		C.isTourchUsing = true;
		M ("enableTorchModule");
		True (p.Torch.activeSelf && B ("isHoldingTourch"));
		M ("disableTorchModule");
		False (p.Torch.activeSelf || B ("isHoldingTourch"));
		M ("DoRobbery");
		True (B ("robbery"));
		GameObject[] hands = { p.robberyLeftHand, p.robberyRightHand, p.cash };
		M ("EnableRobberyHand");
		// Cash appears only on the bank level. Both robbery hands show on any level.
		Equal ("110", On (hands));
		C.Selected_Level = C.bankLevel;
		M ("EnableRobberyHand");
		Equal ("111", On (hands));
		M ("DisableRobberyHand");
		Equal ("000", On (hands));
	}

	[Fact]
	public void PosesAndCamera () {
		L ();
		s.enemyPetrol.enabled = false;
		s.enemy.SetActive (true);
		M ("PlayerPhonePose");
		True (B ("phonePose"));
		// The phone pose re-enables the enemy patrol after 2 s.
		At (2, () => s.enemyPetrol.enabled);
		M ("ChangeClothDance");
		True (B ("ChangeColth"));
		M ("StopDance");
		False (B ("ChangeColth"));
		M ("WinAnim");
		True (p.camSwitch.isFirstPerson && p.JamJoystick && B ("playerVictory"));
		// RotateCamera tilts the camera to a pitch of 30° within 5 s.
		M ("RotateCamera", 30f);
		Host.Run (5);
		Ang (30, s.camera.transform.eulerAngles.x);
		GameObject pivot = G ("Pivot");
		pivot.tag = "CameraPivot";
		// An object tagged CameraPivot is turned to a yaw between 100° and 120° within 4 s.
		M ("MoveCamBehindPlayer");
		Host.Run (4);
		InRange (pivot.transform.eulerAngles.y, 100, 120);
	}
}
