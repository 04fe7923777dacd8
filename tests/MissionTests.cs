/*
 * Drives the level scene's mission start and its cutscenes through simulated time, and checks what
 * each one shows or enables at exact moments. Level resets the static flags in Constants,
 * SpawnPanda and PlayerCustomizeSelectPlayer before LevelScene.Build, because statics outlive a
 * test and would otherwise carry one test's state into the next. Begin advances five seconds and
 * then sends the message the begin button sends. Most timing checks run Host to just short of a
 * boundary, assert the old state, then run the remainder and assert the new state, which pins each
 * moment from both sides. Some tests build their components by hand with Obj instead of using the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Mission start, cutscenes and level data, run from the level scene as the example loads it.
public class MissionTests {

	/// <summary>
	/// xUnit creates a new instance for each test method, so this reset runs before every test.
	/// </summary>
	public MissionTests () {
		Host.Reset ();
	}

	static LevelScene Level (int level) {
		// Resetting here as well lets one test build several levels in turn, as LevelRulesAtBegin
		// and the loops below do, each from a fresh Host.
		Host.Reset ();
		Constants.enableControls = true;
		Constants.isHangingWithObject = Constants.isPlayerSittingOnChair = Constants.isPlayerDizzy = Constants.inTruck = false;
		SpawnPanda.enableLittlePanda = false;
		PlayerCustomizeSelectPlayer.playerNum = 0;
		Constants.BeginPressed = Constants.isGameOver = Constants.isContinuePressed = Constants.miniMapReady = Constants.showTruck = false;
		// isLevelComplete starts true so that PressStartsAPlainLevel can see the press clear it.
		// The other flags start false so that their turning true is visible.
		Constants.isLevelComplete = true;
		return LevelScene.Build (level);
	}

	// The begin button shows at 5 s and is pressed.
	static LevelScene Begin (LevelScene s) {
		// Five seconds is when the begin button first shows, as BeginButtonAppearsAtFiveSeconds
		// pins.
		Host.Run (5f);
		// SendMessage calls the handler by name on the begin object, the same way a button click
		// would.
		s.begin.gameObject.SendMessage ("onMissionContinuePressed");
		return s;
	}

	/// <summary>
	/// The parent is set with worldPositionStays false, so x, y and z are local to the parent.
	/// Active state is applied last.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = new Vector3 (x, y, z);
		go.SetActive (active);
		return go;
	}

	static void Near (Vector3 expected, Vector3 actual) {
		// The tolerance is 0.01 world units of straight-line distance.
		Assert.True (Vector3.Distance (expected, actual) < 0.01f);
	}

	static float Yaw (LevelScene s) {
		// Unity reports euler angles in 0 to 360, so a turn just below zero reads near 360. The
		// yaw comparisons below rely on this.
		return s.camera.transform.eulerAngles.y;
	}

	[Fact]
	public void BeginButtonAppearsAtFiveSeconds () {
		LevelScene s = Level (7);
		// 4.9 s plus 0.1 s places the switch at 5 s after the level is built. Both the button and
		// its animation must change together.
		Host.Run (4.9f);
		Assert.False (s.beginButton.activeSelf || s.beginButtonAnimate.activeSelf);
		Host.Run (0.1f);
		Assert.True (s.beginButton.activeSelf && s.beginButtonAnimate.activeSelf);
	}

	[Fact]
	public void PressStartsAPlainLevel () {
		LevelScene s = Begin (Level (7));
		Assert.True (Constants.BeginPressed && Constants.isGameOver && Constants.isContinuePressed);
		Assert.False (Constants.isLevelComplete);
		// On the press, the begin panel slides to its second stored position.
		Near (s.beginPanel.positions [1], s.beginPanel.transform.localPosition);
		Assert.True (s.hudItems.activeSelf && s.pauseBtn.activeSelf && s.enemy.activeSelf);
		Assert.False (s.racerPath.activeSelf);
		// The mini map and its ready flag arrive together, exactly one second after the press.
		Host.Run (0.9f);
		Assert.False (s.miniMap.activeSelf || Constants.miniMapReady);
		Host.Run (0.1f);
		Assert.True (s.miniMap.activeSelf && Constants.miniMapReady);
	}

	[Fact]
	public void LevelRulesAtBegin () {
		LevelScene s = Begin (Level (1));
		// Level 1 hides the pause button and shows the racer path instead.
		Assert.False (s.pauseBtn.activeSelf);
		Assert.True (s.racerPath.activeSelf);
		s = Begin (Level (3));
		Assert.True (Constants.showTruck);
		Assert.False (s.pauseBtn.activeSelf);
		// setSuperMoveTutorial is called after the level is built but before the press. With it
		// set, this level keeps the pause button.
		s = Level (Constants.superMoveTutorial);
		PreferenceManager.setSuperMoveTutorial ();
		Begin (s);
		Assert.True (s.pauseBtn.activeSelf);
	}

	[Fact]
	public void FamilyBarBQFliesOverBeforeTheMission () {
		LevelScene s = Begin (Level (Constants.familyBarBQ));
		// Family BarBQ holds back the HUD and the enemy at the press. The checks below trace the
		// fly-over from that moment.
		Assert.False (s.hudItems.activeSelf || s.enemy.activeSelf);
		// Follow stays on until 1.2 s after the press. Yaw holds 0 until 3.15 s and starts turning
		// by 3.2 s.
		Host.Run (1.15f);
		Assert.True (s.follow.enabled);
		Host.Run (0.05f);
		Assert.False (s.follow.enabled);
		Host.Run (1.95f);
		Assert.Equal (0f, Yaw (s), 2);
		Host.Run (0.05f);
		Assert.True (Yaw (s) > 0f);
		// Yaw reaches 200° at 6.55 s. The camera sits on showCannibals at 7.35 s and is turning
		// back by 7.55 s.
		Host.Run (3.35f);
		Assert.Equal (200f, Yaw (s), 2);
		Host.Run (0.8f);
		Near (s.showCannibals.transform.position, s.camera.transform.position);
		Host.Run (0.2f);
		Assert.True (Yaw (s) < 200f);
		// At 10.95 s the camera rests on camReset with the HUD and follow still off. By 14.95 s
		// everything is back on, facing about 90°.
		Host.Run (3.4f);
		Near (s.camReset.transform.position, s.camera.transform.position);
		Assert.False (s.hudItems.activeSelf || s.follow.enabled);
		Host.Run (4f);
		Assert.True (s.follow.enabled && s.hudItems.activeSelf && s.enemy.activeSelf && s.pauseBtn.activeSelf);
		Assert.InRange (Yaw (s), 88f, 91f);
	}

	[Fact]
	public void ShowZombiesPreviewsTheLevelsEnemies () {
		LevelScene s = Level (7);
		// Two objects share the name "7", the number of the level built here. The camera is
		// expected on the later one, facing its 60° yaw, not the 30° of the first.
		GameObject first = Obj ("7", null, true, -2, 5, 8), last = Obj ("7", null, true, 2, 5, 8);
		first.transform.localEulerAngles = new Vector3 (0, 30, 0);
		last.transform.localEulerAngles = new Vector3 (0, 60, 0);
		s.begin.showEnemyLevels = new GameObject[] { Obj ("2", null, true, 0, 9, 0), first, last };
		Begin (s).begin.gameObject.SendMessage ("ShowZombies");
		Assert.False (s.follow.enabled);
		Assert.Equal (60f, Yaw (s), 2);
		// The camera holds the last preview until 5 s, snaps to yaw 0 at 5 s, and hands back to
		// follow at 8 s.
		Host.Run (4.9f);
		Near (last.transform.localPosition, s.camera.transform.position);
		Assert.Equal (60f, Yaw (s), 2);
		Host.Run (0.1f);
		Assert.Equal (0f, Yaw (s), 2);
		Host.Run (2.9f);
		Assert.False (s.follow.enabled);
		Host.Run (0.1f);
		Assert.True (s.follow.enabled);

		s = Level (7);
		// With only an object named "2", nothing matches level 7 and the camera ends at camTarget
		// instead.
		s.begin.showEnemyLevels = new GameObject[] { Obj ("2", null, true, 0, 9, 0) };
		Begin (s).begin.gameObject.SendMessage ("ShowZombies");
		Host.Run (4f);
		Near (s.camTarget.transform.localPosition, s.camera.transform.position);
	}

	[Fact]
	public void EnemiesLeftPanelCountsDown () {
		// false comes last in the array, so the return below ends the test only after both cases
		// have run.
		foreach (bool mustKill in new[] { true, false }) {
			LevelScene s = Level (7);
			s.spawnDef.mustKillEnemies = mustKill;
			s.spawnDef.killEnemiesLimit = 3;
			ShowEnemyCount count = Obj ("EnemyCount", s.hudItems).AddComponent<ShowEnemyCount> ();
			count.mustKillUI = Obj ("MustKill", s.hudItems, false);
			count.killEnemy = Obj ("Count", count.mustKillUI).AddComponent<Text> ();
			Begin (s);
			Host.Step ();
			// After one frame the count text shows killEnemiesLimit.
			Assert.Equal ("3", count.killEnemy.text);
			Host.Run (1.45f);
			Assert.False (count.mustKillUI.activeSelf);
			Host.Run (0.05f);
			// The panel appears at 1.5 s, and only when mustKillEnemies is set.
			Assert.Equal (mustKill, count.mustKillUI.activeSelf);
			if (!mustKill)
				return;
			// The text follows Constants.totalEnemies within 0.2 s, and the panel hides once the
			// total reaches 0.
			Constants.totalEnemies = 2;
			Host.Run (0.2f);
			Assert.Equal ("2", count.killEnemy.text);
			Constants.totalEnemies = 0;
			Host.Run (0.2f);
			Assert.False (count.mustKillUI.activeSelf);
		}
	}

	[Fact]
	public void ToyEscapeOpeningPlaysThenShowsBegin () {
		// Both the begin screen and the cinematic stay inactive until every field is assigned, so
		// nothing on them runs before their references exist.
		GameObject screen = Obj ("BeginScreen", null, false);
		BeginScreen begin = screen.AddComponent<BeginScreen> ();
		begin.beginButton = Obj ("BeginButton", screen, false);
		begin.beginButtonAnimate = Obj ("BeginButtonAnimate", screen, false);
		GameObject go = Obj ("ToyEscapeCinematic", null, false);
		ToyEscapeCinematic toy = go.AddComponent<ToyEscapeCinematic> ();
		toy.beginScreen = begin;
		toy.HUD = Obj ("HUD");
		toy.playerCam = Obj ("PlayerCam");
		toy.cinematicCam = Obj ("CinematicCam");
		toy.magicParticle = Obj ("MagicParticle", null, false);
		toy.playerAnimator = Obj ("Player").AddComponent<Animator> ();
		toy.playerSmallAnimator = Obj ("SmallPlayer").AddComponent<Animator> ();
		toy.playerSmallAnimator.enabled = false;
		toy.helpSound = Obj ("Help").AddComponent<AudioSource> ();
		CameraFade fade = toy.camFade = Obj ("Fade").AddComponent<CameraFade> ();
		go.SetActive (true);

		// Times from here count from this first step. Magic shows at 3 s, and by 4 s the player is
		// small with the small animator on and the help sound playing.
		Host.Step ();
		Assert.False (toy.HUD.activeSelf || toy.playerCam.activeSelf);
		Host.Run (2.9f);
		Assert.False (toy.magicParticle.activeSelf);
		Host.Run (0.1f);
		Assert.True (toy.magicParticle.activeSelf);
		Host.Run (1f);
		Assert.True (toy.playerAnimator.GetBool ("small") && toy.playerSmallAnimator.enabled && toy.helpSound.isPlaying);
		// The fade to black starts at 12 s, and the player camera replaces the cinematic one at 14
		// s.
		Host.Run (7.9f);
		Assert.False (fade.isFading);
		Host.Run (0.1f);
		Assert.True (fade.isFading && fade.targetColor == Color.black);
		Host.Run (1.9f);
		Assert.False (toy.playerCam.activeSelf);
		Host.Run (0.1f);
		Assert.True (toy.playerCam.activeSelf);
		Assert.False (toy.cinematicCam.activeSelf);
		// At 16 s the fade turns toward clear, the HUD returns and the cinematic deactivates
		// itself. The begin buttons follow at 20.6 s, once the fade has reached clear.
		Host.Run (1.9f);
		Assert.True (fade.currentColor == Color.black && go.activeSelf);
		Assert.False (toy.HUD.activeSelf);
		Host.Run (0.1f);
		Assert.True (fade.targetColor == Color.clear && toy.HUD.activeSelf);
		Assert.False (go.activeSelf);
		Host.Run (4.5f);
		Assert.False (begin.beginButton.activeSelf || begin.beginButtonAnimate.activeSelf);
		Host.Run (0.1f);
		Assert.True (begin.beginButton.activeSelf && begin.beginButtonAnimate.activeSelf && fade.currentColor == Color.clear);
	}

	[Fact]
	public void LevelCutsceneTriggerPlaysOnItsTag () {
		LevelScene s = Begin (Level (7));
		LevelCamCine cine = s.player.gameObject.AddComponent<LevelCamCine> ();
		cine.cam = s.camera.gameObject;
		cine.camReset = s.camReset;
		cine.showCannibals = s.showCannibals;
		// One frame runs so that the added LevelCamCine starts with its fields set before any
		// trigger arrives.
		Host.Step ();
		Collider other = Obj ("Door").AddComponent<BoxCollider> ();
		// An untagged collider is ignored: it stays enabled and controls stay on.
		s.player.gameObject.SendMessage ("OnTriggerEnter", other);
		Assert.True (other.enabled && Constants.enableControls);
		Collider trigger = Obj ("CineTrigger").AddComponent<BoxCollider> ();
		trigger.gameObject.tag = "levelCamCine";
		// A collider tagged levelCamCine is switched off, controls are disabled and the joystick
		// is jammed.
		s.player.gameObject.SendMessage ("OnTriggerEnter", trigger);
		Assert.False (trigger.enabled || Constants.enableControls);
		Assert.True (s.player.JamJoystick);
		Vector3 start = s.camera.transform.position, target = s.showCannibals.transform.position;
		// Follow is released at 0.7 s. By 3.65 s the camera is more than 5 units closer to
		// showCannibals, still at yaw 0, and it starts turning by 3.7 s.
		Host.Run (0.65f);
		Assert.True (s.follow.enabled);
		Host.Run (0.05f);
		Assert.False (s.follow.enabled);
		Host.Run (2.95f);
		Assert.True (Vector3.Distance (s.camera.transform.position, target) < Vector3.Distance (start, target) - 5);
		Assert.Equal (0f, Yaw (s), 2);
		Host.Run (0.05f);
		Assert.True (Yaw (s) > 0f);
		// At 8 s control is back, with the camera on camReset at about 90°.
		Host.Run (4.3f);
		Assert.True (s.follow.enabled && Constants.enableControls);
		Assert.InRange (Yaw (s), 88f, 91f);
		Near (s.camReset.transform.position, s.camera.transform.position);
	}

	/// <summary>
	/// The object is built inactive and activated only after currentType and the references are
	/// set, then stepped once so it starts with them.
	/// </summary>
	static EvilCinematicsActions Actor (EvilCinematicsActions.Animtypes type) {
		GameObject go = Obj ("Evil", null, false);
		go.AddComponent<NavMeshAgent> ().speed = 2;
		EvilCinematicsActions actor = go.AddComponent<EvilCinematicsActions> ();
		actor.Anim = go.AddComponent<Animator> ();
		actor.particles = Obj ("Particles", go);
		// FinalPos sits 5 units along x under an Origin at the world origin, so its world position
		// is (5, 0, 0).
		actor.finalPos = Obj ("FinalPos", Obj ("Origin"), true, 5);
		actor.currentType = type;
		go.SetActive (true);
		Host.Step ();
		return actor;
	}

	[Fact]
	public void EvilActorWalksToItsMarkAndSneaks () {
		// The princess is at x = 10, on the +x side of the mark at x = 5. The actor is expected to
		// end at yaw 90°, which faces +x.
		Obj ("Princess", null, true, 10).AddComponent<PrincessCinematics> ();
		// The expected states are indexed by each type's numeric value, so the second and third
		// types swap to states 2 and 1.
		int[] states = { 0, 2, 1, 3 };
		EvilCinematicsActions actor = null;
		// Each type gets a fresh actor, and the loop leaves actor holding the last one built.
		foreach (EvilCinematicsActions.Animtypes type in System.Enum.GetValues (typeof (EvilCinematicsActions.Animtypes))) {
			actor = Actor (type);
			Assert.Equal (states [(int)type], actor.Anim.GetInteger ("state"));
			Assert.False (actor.particles.activeSelf);
		}
		actor.gameObject.SendMessage ("enableFireEffect", true);
		Assert.True (actor.particles.activeSelf);
		actor.gameObject.SendMessage ("enableFireEffect", false);
		Assert.False (actor.particles.activeSelf);
		actor.gameObject.SendMessage ("MoveToFinalPosition");
		// The mark is 5 units away at agent speed 2, about 2.5 s, so the actor is still walking at
		// 2.4 s and sneak-idling at 2.6 s.
		Host.Run (2.4f);
		Assert.False (actor.IsSneakIdelState);
		Host.Run (0.2f);
		Near (new Vector3 (5, 0, 0), actor.transform.position);
		Assert.True (actor.IsSneakIdelState);
		Assert.Equal (2, actor.Anim.GetInteger ("state"));
		Assert.Equal (90f, actor.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void PlayAnimationMapsSneakIdleTo2AndWalkTo1 () {
		Obj ("Princess").AddComponent<PrincessCinematics> ();
		EvilCinematicsActions actor = Actor (EvilCinematicsActions.Animtypes.ACTION);
		actor.PlayAnimation (EvilCinematicsActions.Animtypes.SNEAK_IDLE);
		Assert.Equal (2, actor.Anim.GetInteger ("state"));
		actor.PlayAnimation (EvilCinematicsActions.Animtypes.WALK);
		Assert.Equal (1, actor.Anim.GetInteger ("state"));
	}

	[Fact]
	public void MissionStartLeavesTheEnemyOffOnThePhonePoseLevel () {
		foreach (int level in new[] { Constants.playerPhonePoseLevel, 7 }) {
			LevelScene s = Level (level);
			// MissionStart is sent directly, with no begin press first.
			s.begin.gameObject.SendMessage ("MissionStart");
			Assert.True (s.hudItems.activeSelf);
			Assert.Equal (level == 7, s.enemy.activeSelf);
		}
	}

	[Fact]
	public void CameraPathPlaysOnceStarted () {
		GameObject go = Obj ("CameraPath", null, false);
		testCameraScript script = go.AddComponent<testCameraScript> ();
		script.animator = go.AddComponent<CameraPathAnimator> ();
		go.SetActive (true);
		// For three seconds the path does not play on its own. Setting startCameraBtn starts it
		// within 0.1 s.
		Host.Run (3f);
		Assert.False (script.animator.isPlaying);
		script.startCameraBtn = true;
		Host.Run (0.1f);
		Assert.True (script.animator.isPlaying);
		go.SendMessage ("TestEvent");
		// TestEvent's log line is read as the newest entry in Host.Log.
		Assert.EndsWith ("Test Event", Host.Log [Host.Log.Count - 1]);
	}

	[Fact]
	public void RacersCelebrateAfterElevenSeconds () {
		LevelScene s = Level (1);
		Animator racer = Obj ("Racer", s.racerPath).AddComponent<Animator> ();
		racer.gameObject.AddComponent<RacerAnimations> ().anim = racer;
		Begin (s);
		Host.Step ();
		// Counting from the frame after the press, racers start celebrating at 11 s.
		Host.Run (10.9f);
		Assert.False (racer.GetBool ("celebrate"));
		Host.Run (0.1f);
		Assert.True (racer.GetBool ("celebrate"));
	}

	[Fact]
	public void SceneDataKeepsInspectorValuesElseDefaults () {
		MenuScene menu = MenuScene.Build ();
		Assert.NotNull (Object.FindObjectOfType<MainMenuSceneIsLoaded> ());
		// Unloading the menu removes its MainMenuSceneIsLoaded marker before the level is built.
		menu.Unload ();
		LevelScene s = LevelScene.Build (7);
		Assert.Null (Object.FindObjectOfType<MainMenuSceneIsLoaded> ());
		StickManSpawnDef def = s.spawnDef;
		// The values are boxed, so the literals' types matter: 20f and 12f must be floats, and a
		// boxed int 20 would not equal them.
		Assert.Equal (new object[] { 10, 180, 2, 20f, 12f, 0, 0 }, new object[] { def.LevelPoint, def.levelDuration, def.magicRange, def.freezeRange, def.DayNightSlider, def.Lights.Length, def.positions.Length });
		LevelSpawnDef level = Obj ("LevelSpawnDef").AddComponent<LevelSpawnDef> ();
		// A LevelSpawnDef added at runtime has no inspector values, so it shows only its field
		// defaults.
		Assert.Equal (new object[] { 180, 0, "" }, new object[] { level.levelDuration, level.Keys.Length, level.password });
	}
}
