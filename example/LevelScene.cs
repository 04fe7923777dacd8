/*
 * Builds a playable level in code the way a loaded scene would be. Build sets the selected level,
 * then creates the menu, sounds, tutorial, camera points, enemy, player, camera, screens and kit,
 * and wires each component's fields to the others before anything wakes. Make keeps every root
 * inactive while it is filled, so no Awake runs on a half-wired object. Build then activates a
 * fixed list of roots, and Unity wakes their active children. Later builders read fields that
 * earlier ones set, so the call order in Build is required.
 */
using UnityEngine;
using CnControls;

// The level scene as Unity loads it: every object is built inactive (or under an inactive root),
// its components added and wired as the inspector would, then the scene's active objects are
// switched on, so Awake reads wired fields. Objects the scene holds inactive stay inactive.
public class LevelScene {

	// Begin screen and HUD
	public GameObject ui;
	public BeginScreen begin;
	public AnimateTweenUsingPositionArray beginTween, beginPanel;
	public GameObject beginButton, beginButtonAnimate;
	public GameObject hudItems, pauseBtn, miniMap, timer;
	public HudScript hud;
	public CNJoystick joystick;
	public SimpleJoystick movementJoystick;
	public GameObject firingJoystick;
	public MainMenuManager mainMenuManager;

	// Player
	public GameObject playerRoot;
	public Controller3DExample player;
	public Animator playerAnim;
	public AttackAnimationEventReciever eventReceiver;
	public WeaponCollisionCheck[] weapons;
	public GameObject[] hands;
	public KillEnemyRange killRange;
	public UpdatePlayerCustomization customization;
	public PlayerMetaData[] characters;
	public GameObject[] caps, glasses;
	public Rigidbody playerBody;
	public CapsuleCollider playerCollider;
	public NavMeshAgent playerAgent;
	public HealthController playerHealth;
	public AudioSource footsteps, pullPushSound, fadeSound;
	public GameObject gun;
	public tutorialScripts tutorial;

	// Camera and its fly-over points
	public Camera camera;
	public Follow follow;
	public GameObject camTarget, camReset, showCannibals, racerPath;

	// Enemies
	public StickManSpawnManager spawnManager;
	public StickManSpawnDef spawnDef;
	public GameObject enemy;
	public EnemyPetrol enemyPetrol;
	public AIController enemyAI;
	public Animator enemyAnim;
	public NavMeshAgent enemyAgent;
	public HealthController enemyHealth;
	public Transform[] patrolPoints;

	// level: the level the (missing) level select has chosen.
	public static LevelScene Build (int level = 7) {
		// Set before any object is built, so the value is already in place when any component of
		// the scene wakes.
		Constants.Selected_Level = level;
		LevelScene s = new LevelScene ();

		// The level's menu services (click sound).
		GameObject menu = Make ("MainMenuManager", null);
		s.mainMenuManager = menu.AddComponent<MainMenuManager> ();
		s.mainMenuManager.clickSound = menu.AddComponent<AudioSource> ();

		// Sound makes a root tagged with its own name, so these two carry the tags PullPushSound
		// and FadeSound.
		s.pullPushSound = Sound ("PullPushSound");
		s.fadeSound = Sound ("FadeSound");

		GameObject tutorial = Make ("Tutorial", null);
		s.tutorial = tutorial.AddComponent<tutorialScripts> ();
		// An inactive child, so it stays hidden after the Tutorial root is activated.
		s.tutorial.blackScreen = Make ("BlackScreen", tutorial.transform, false);

		// Camera points (their local and world poses agree) and the racers' path.
		GameObject points = Make ("CameraPoints", null);
		s.camTarget = Make ("CamTarget", points.transform);
		s.camTarget.transform.localPosition = new Vector3 (0, 4, 10);
		// CamReset at (0, 3, -6) is the same pose the main camera starts at below: the player's
		// origin plus the follow offset.
		s.camReset = Make ("CamReset", points.transform);
		s.camReset.transform.localPosition = new Vector3 (0, 3, -6);
		s.showCannibals = Make ("ShowCannibals", points.transform);
		s.showCannibals.transform.localPosition = new Vector3 (10, 4, 20);
		// Built as an inactive root and left out of the activation list, so RacerPath is still
		// inactive after Build returns.
		s.racerPath = Make ("RacerPath", null, false);

		// Both run before BuildScreens, which hands spawnManager and player on to the begin
		// screen.
		BuildEnemy (s);
		BuildPlayer (s);

		// Main camera, looking along +z, following the player.
		GameObject cam = Make ("Main Camera", null);
		cam.tag = "MainCamera";
		// The start position is the player's world position (0, 0, 0) plus the follow offset (0,
		// 3, -6), so the camera begins at the offset Follow is given.
		cam.transform.localPosition = new Vector3 (0, 3, -6);
		s.camera = cam.AddComponent<Camera> ();
		s.follow = cam.AddComponent<Follow> ();
		s.follow.target = s.player.transform;
		s.follow.offset = new Vector3 (0, 3, -6);
		s.player.CameraFollowObject = s.follow;

		// Needs s.camera, so it runs after the camera is made; the player's HUD, timer and
		// joystick fields can only be set once it returns.
		BuildScreens (s);
		s.player.HUD = s.hud;
		s.player.Timer = s.timer;
		// The same CNJoystick goes into both playerjoystick and MovementJoystick, while the
		// SimpleJoystick on that object goes into playerMovementJoyStick.
		s.player.playerjoystick = s.joystick;
		s.player.MovementJoystick = s.joystick;
		s.player.playerMovementJoyStick = s.movementJoystick;
		s.player.firingJoystick = s.firingJoystick;
		// Runs last because it reads hudItems from BuildScreens and hands[0] from BuildPlayer, and
		// it adds components to cam.
		BuildKit (s, cam);

		// The scene is loaded: its active roots wake. The enemy waits for EnableEnemiesAndKids.
		GameObject[] roots = { menu, s.pullPushSound.gameObject, s.fadeSound.gameObject, tutorial, points,
			s.patrolPoints[0].parent.gameObject, s.spawnManager.gameObject, s.playerRoot, cam, s.ui };
		// Roots wake in array order, from the menu manager through to the UI;
		// patrolPoints[0].parent is the PatrolPoints root. RacerPath is not listed, and children
		// built inactive stay inactive.
		foreach (GameObject root in roots)
			root.SetActive (true);
		return s;
	}

	static void BuildEnemy (LevelScene s) {
		GameObject path = Make ("PatrolPoints", null);
		// Three points under a root at the origin: A (0, 0, 0), B (4, 0, 0) and C (4, 0, 4), in
		// the order EnemyPetrol receives them.
		s.patrolPoints = new Transform[] { Point ("A", path, 0, 0, 0), Point ("B", path, 4, 0, 0), Point ("C", path, 4, 0, 4) };

		// A root outside Build's activation list, so it stays inactive after Build; its agent is
		// disabled as well.
		s.enemy = Make ("Enemy", null, false);
		s.enemy.tag = Constants.TANK3D_TAG_ENEMY;
		s.enemy.transform.localPosition = new Vector3 (0, 0, -5);
		s.enemyAnim = s.enemy.AddComponent<Animator> ();
		s.enemyAgent = s.enemy.AddComponent<NavMeshAgent> ();
		s.enemyAgent.speed = 2;
		s.enemyAgent.enabled = false;
		s.enemy.AddComponent<CapsuleCollider> ();
		s.enemyHealth = s.enemy.AddComponent<HealthController> ();
		s.enemyHealth.health = 100;
		s.enemyAI = s.enemy.AddComponent<AIController> ();
		s.enemyAI.Anim = s.enemyAnim;
		s.enemyPetrol = s.enemy.AddComponent<EnemyPetrol> ();
		// The patrol holds the patrolPoints array itself, not a copy.
		s.enemyPetrol.points = s.patrolPoints;
		s.enemyPetrol.turningStay = 1;

		GameObject spawn = Make ("SpawnManager", null);
		s.spawnManager = spawn.AddComponent<StickManSpawnManager> ();
		s.spawnDef = spawn.AddComponent<StickManSpawnDef> ();
		// The spawn manager's only enemy is this inactive object.
		s.spawnManager.enemies = new GameObject[] { s.enemy };
		s.spawnManager.spawnDef = s.spawnDef;
	}

	/// <summary>
	/// The order of additions matters: the CapsuleCollider must exist before Weapon reads it into
	/// each hitbox. The Animator, HealthController, weapons and event receiver must exist before
	/// Controller3DExample is wired to them.
	/// </summary>
	static void BuildPlayer (LevelScene s) {
		s.playerRoot = Make ("PlayerRoot", null);
		GameObject go = Make ("Player", s.playerRoot.transform);
		go.tag = Constants.TANK3D_TAG_PLAYER;
		s.playerBody = go.AddComponent<Rigidbody> ();
		s.playerCollider = go.AddComponent<CapsuleCollider> ();
		s.playerAgent = go.AddComponent<NavMeshAgent> ();
		s.playerAnim = go.AddComponent<Animator> ();
		s.playerHealth = go.AddComponent<HealthController> ();
		s.playerHealth.health = 100;
		s.footsteps = Make ("Footsteps", go.transform).AddComponent<AudioSource> ();

		// Melee hitboxes: the first is held, the second waits for UpdateWeapon.
		GameObject blood = Host.Prefab ("BloodSplat");
		s.weapons = new WeaponCollisionCheck[] { Weapon ("Weapon1", go, blood, true), Weapon ("Weapon2", go, blood, false) };
		// Held in hand, by index: fire extinguisher, hose, basic-attack hand, super-move hand.
		s.hands = new GameObject[] { Make ("FireExtinguisher", go.transform, false), Make ("Hose", go.transform, false),
			Make ("AttackHand", go.transform, false), Weapon ("SuperMoveHand", go, blood, false).gameObject };
		s.eventReceiver = go.AddComponent<AttackAnimationEventReciever> ();
		s.eventReceiver.playerHandComponents = s.hands;

		GameObject range = Make ("KillRange", go.transform);
		// A trigger box on an active child, so once PlayerRoot wakes it reports overlaps rather
		// than blocking movement.
		range.AddComponent<BoxCollider> ().isTrigger = true;
		s.killRange = range.AddComponent<KillEnemyRange> ();

		s.gun = Make ("Gun", go.transform, false);

		// Two characters dressed through the shared materials, with their accessories.
		s.characters = new PlayerMetaData[2];
		// Eight slots each (MenuScene.Slots), filled by the loop with inactive Cap1 to Cap8 and
		// Glasses1 to Glasses8 under Head.
		s.caps = new GameObject[MenuScene.Slots];
		s.glasses = new GameObject[MenuScene.Slots];
		GameObject head = Make ("Head", go.transform);
		for (int i = 0; i < s.caps.Length; i++) {
			s.caps[i] = Make ("Cap" + (i + 1), head.transform, false);
			s.glasses[i] = Make ("Glasses" + (i + 1), head.transform, false);
		}
		GameObject[] types = new GameObject[s.characters.Length];
		for (int i = 0; i < types.Length; i++) {
			// Only Character1 (i == 0) starts active.
			types[i] = Make ("Character" + (i + 1), go.transform, i == 0);
			s.characters[i] = types[i].AddComponent<PlayerMetaData> ();
			// Each read of these properties runs MenuScene's dressing check, so the materials
			// exist even if the menu was never built.
			s.characters[i].shirt = MenuScene.ShirtMaterial;
			s.characters[i].pant = MenuScene.PantMaterial;
			s.characters[i].shoes = MenuScene.ShoesMaterial;
			// Both characters and the customization component hold these same arrays, so a cap
			// switched on through one is the object the others see.
			s.characters[i].caps = s.caps;
			s.characters[i].glasses = s.glasses;
		}
		s.customization = go.AddComponent<UpdatePlayerCustomization> ();
		s.customization.playersType = types;
		s.customization.caps = s.caps;
		s.customization.glasses = s.glasses;

		// Added after the parts it is wired to. Its HUD, joystick, timer and camera fields are
		// filled in later by Build.
		s.player = go.AddComponent<Controller3DExample> ();
		s.player.playerAnim = s.playerAnim;
		s.player.weapons = s.weapons;
		s.player.eventReceiver = s.eventReceiver;
		s.player.HC = s.playerHealth;
		s.player.footsteps = s.footsteps;
		s.player.gun = s.gun;
	}

	static void BuildScreens (LevelScene s) {
		s.ui = Make ("UI", null);

		// HUD starts inactive, so the joystick objects under it, though built active, stay hidden
		// until HUD itself is switched on.
		s.hudItems = Make ("HUD", s.ui.transform, false);
		s.hud = s.hudItems.AddComponent<HudScript> ();
		s.timer = Make ("Timer", s.hudItems.transform, false);
		s.hud.timerText = s.timer.AddComponent<UnityEngine.UI.Text> ();
		GameObject stick = Make ("MovementJoystick", s.hudItems.transform);
		s.joystick = stick.AddComponent<CNJoystick> ();
		// One object carries both joystick components.
		s.movementJoystick = stick.AddComponent<SimpleJoystick> ();
		s.firingJoystick = Make ("FiringJoystick", s.hudItems.transform);
		s.pauseBtn = Make ("PauseButton", s.ui.transform);
		s.miniMap = Make ("MiniMap", s.ui.transform, false);

		GameObject screen = Make ("BeginScreen", s.ui.transform);
		// Slider leaves the screen at local (0, 0, 0), its shown pose, with (0, -1000, 0) as its
		// hidden pose; the panel's hidden pose is (0, -600, 0).
		s.beginTween = Slider (screen, -1000);
		GameObject panel = Make ("BeginScreenPanal", screen.transform);
		s.beginPanel = Slider (panel, -600);
		// Both buttons start inactive under the active panel.
		s.beginButton = Make ("BeginButton", panel.transform, false);
		s.beginButtonAnimate = Make ("BeginButtonAnimate", panel.transform, false);

		s.begin = screen.AddComponent<BeginScreen> ();
		s.begin.beginButton = s.beginButton;
		s.begin.beginButtonAnimate = s.beginButtonAnimate;
		s.begin.BeginScreenPanal = s.beginPanel;
		s.begin.HudItems = s.hudItems;
		s.begin.hudscript = s.hud;
		s.begin.pauseBtn = s.pauseBtn;
		s.begin.miniMap = s.miniMap;
		s.begin.racerPath = s.racerPath;
		s.begin.spawnManager = s.spawnManager;
		// Reads s.camera and s.player, so Build calls this only after the camera and BuildPlayer
		// exist.
		s.begin.cam = s.camera.gameObject;
		s.begin.camTarget = s.camTarget;
		s.begin.camReset = s.camReset;
		s.begin.showCannibals = s.showCannibals;
		s.begin.showPlayer = s.player.gameObject;
	}

	// The player's equipment, sounds and HUD buttons, wired as the inspector would.
	static void BuildKit (LevelScene s, GameObject cam) {
		Controller3DExample p = s.player;
		// body is the Player object, so the equipment below moves with it; hud puts the buttons
		// under the initially inactive HUD.
		Transform body = p.transform, hud = s.hudItems.transform;

		// Guns: the holstered ones, the muzzle's canon, flame and water nozzles, the slingshot.
		p.littlePanda = Make ("LittlePanda", body, false);
		p.bat = Make ("Bat", body);
		p.fireGun = Make ("FireGun", body, false);
		p.waterGun = Make ("WaterGun", body, false);
		p.switchFiring = Make ("Guns", body).AddComponent<SwitchFiring> ();
		// Row names them DummyGun1 and DummyGun2, both inactive.
		p.switchFiring.dummyGuns = Row ("DummyGun", p.switchFiring.transform, 2, false);
		p.fireController = Make ("Muzzle", body).AddComponent<FireController> ();
		p.fireController.canon = p.fireController.gameObject.AddComponent<Canon> ();
		// The bullet and rock prefabs come from Host.Prefab and get their components here.
		p.fireController.canon.bulletPrefab = Host.Prefab ("Bullet").AddComponent<Bullet> ();
		p.fireThrower = Make ("Flame", body).AddComponent<Firethrow> ();
		p.waterThrower = Make ("Water", body).AddComponent<Firethrow> ();
		p.firingSound = Audio ("FiringSound", body);
		p.slingShot = Make ("SlingShot", body, false);
		p.slingShotLaser = Make ("SlingShotLaser", body, false);
		p.slingShotController = p.slingShot.AddComponent<SlingShotController> ();
		p.slingShotController.firingSound = p.firingSound;
		p.slingShotController.bulletSpeed = 10;
		GameObject rock = Host.Prefab ("Rock");
		rock.AddComponent<Rigidbody> ();
		rock.AddComponent<BulletController> ();
		p.slingShotController.rocketConstant = rock.AddComponent<ConstantForce> ();

		// Magic wand and its freeze effects, the camera's bloom and first-person switch.
		p.magicWand = Make ("MagicWand", body, false);
		p.freezeMagic = Make ("FreezeMagic", body, false);
		p.magicParticles = Make ("MagicParticles", body, false);
		p.freezeOund = Make ("FreezeOund", body, false).AddComponent<AudioSource> ();
		p.freezeSound = Audio ("FreezeSound", body);
		p.camBloom = cam.AddComponent<UnityStandardAssets.ImageEffects.BloomAndFlares> ();
		// The bloom component exists on the camera but starts switched off.
		p.camBloom.enabled = false;
		p.camSwitch = cam.AddComponent<CameraSwitch> ();
		p.camSwitch.cam = cam;

		// Held in hand and sounds.
		p.Torch = Make ("Torch", body, false);
		p.robberyLeftHand = Make ("RobberyLeftHand", body, false);
		p.robberyRightHand = Make ("RobberyRightHand", body, false);
		p.cash = Make ("Cash", body, false);
		p.basketInHand = Make ("BasketInHand", body);
		// The spray collider sits under hands[0], the inactive FireExtinguisher, and is disabled
		// as well.
		p.temp = Make ("ExtinguisherSpray", s.hands[0].transform).AddComponent<BoxCollider> ();
		p.temp.enabled = false;
		p.breathingSound = Audio ("Breathing", body);
		p.superMoveSound = Audio ("SuperMoveSound", body);
		p.DoorUnLoadSound = Audio ("DoorUnlockSound", body);

		// HUD: melee buttons with their touch colliders, the hand hint, the tool tray.
		GameObject[] buttons = { p.ComboButton = Make ("ComboButton", hud), p.PunchButton = Make ("PunchButton", hud),
			p.KickButton = Make ("KickButton", hud), p.SuperMoveButton = Make ("SuperMoveButton", hud) };
		foreach (GameObject b in buttons)
			b.AddComponent<BoxCollider> ();
		p.HandAnim = Make ("HandAnim", hud);
		TrySelection tray = p.tray = Make ("ToolTray", hud).AddComponent<TrySelection> ();
		// Seven active ToolButton objects under the tray, four active Tool objects on the player's
		// body and four inactive ToolIcon objects under the tray.
		tray.Buttons = Row ("ToolButton", tray.transform, 7, true);
		tray.Weapons = Row ("Tool", body, 4, true);
		tray.Weaponicons = Row ("ToolIcon", tray.transform, 4, false);
		tray.Pointer = Make ("Pointer", tray.transform);
		// StickManEscape is added to the tray's own object.
		tray.player = tray.gameObject.AddComponent<StickManEscape> ();
		tray.player.EquipedText = Make ("EquipedText", tray.transform).AddComponent<UnityEngine.UI.Text> ();
	}

	/// <summary>
	/// Builds count objects named name1 to nameN under parent, each with the same active flag. For
	/// example, Row ("ToolButton", tray, 7, true) gives ToolButton1 to ToolButton7, and a count of
	/// 0 gives an empty array.
	/// </summary>
	static GameObject[] Row (string name, Transform parent, int count, bool active) {
		GameObject[] row = new GameObject[count];
		for (int i = 0; i < count; i++)
			row[i] = Make (name + (i + 1), parent, active);
		return row;
	}

	/// <summary>
	/// An active child holding an AudioSource; it follows its parent's activation.
	/// </summary>
	static AudioSource Audio (string name, Transform parent) {
		return Make (name, parent).AddComponent<AudioSource> ();
	}

	// A new object: a root starts inactive until the scene is loaded, a child takes active.
	static GameObject Make (string name, Transform parent, bool active = true) {
		GameObject go = new GameObject (name);
		// With parent null the object is inactive whatever active says. With a parent it takes
		// active, but it is active in the hierarchy only once its whole parent chain is. SetParent
		// with false keeps the default zero local pose instead of preserving a world pose.
		go.SetActive (parent != null && active);
		if (parent != null)
			go.transform.SetParent (parent, false);
		return go;
	}

	/// <summary>
	/// A root whose tag is its own name, holding an AudioSource; it wakes only when Build activates
	/// it.
	/// </summary>
	static AudioSource Sound (string tag) {
		GameObject go = Make (tag, null);
		go.tag = tag;
		return go.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// A child of parent at local (x, y, z); under a root at the origin this is also its world
	/// position.
	/// </summary>
	static Transform Point (string name, GameObject parent, float x, float y, float z) {
		GameObject go = Make (name, parent.transform);
		go.transform.localPosition = new Vector3 (x, y, z);
		return go.transform;
	}

	// A melee hitbox that ignores its wielder's capsule.
	static WeaponCollisionCheck Weapon (string name, GameObject wielder, GameObject blood, bool active) {
		GameObject go = Make (name, wielder.transform, active);
		go.AddComponent<BoxCollider> ().isTrigger = true;
		WeaponCollisionCheck weapon = go.AddComponent<WeaponCollisionCheck> ();
		// Reads the wielder's CapsuleCollider at call time, so the collider must be added before
		// this is called, as BuildPlayer does.
		weapon.self = wielder.GetComponent<CapsuleCollider> ();
		weapon.bloodSplat = blood;
		return weapon;
	}

	// Slides between shown (0) and hidden (1) positions.
	static AnimateTweenUsingPositionArray Slider (GameObject go, float hiddenY) {
		AnimateTweenUsingPositionArray tween = go.AddComponent<AnimateTweenUsingPositionArray> ();
		// The object stays at local zero, so it starts at the shown pose; hiddenY -1000, for
		// example, puts the hidden pose 1000 units below.
		tween.positions = new Vector3[] { Vector3.zero, new Vector3 (0, hiddenY, 0) };
		return tween;
	}
}
