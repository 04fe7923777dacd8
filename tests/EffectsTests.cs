/*
 * Tests that step small scene effects frame by frame through Host and check the resulting poses,
 * flags and active states. The helpers build each object inactive, wire its fields and only then
 * activate it. Trigger stands in for the physics trigger callback, so an object reacts only to
 * what a test passes in. The constructor puts the shared static flags back before each test, and
 * each test builds its own LevelScene or MenuScene.
 */
using UnityEngine;
using Xunit;

// Small effects of the menu and level scenes: camera shake and turn, clouds, blinking disc,
// level-6 meshes, pulsing button, menu camera and menu manager switched by the menu.
public class EffectsTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so these resets run before every test; static
	/// fields would otherwise carry over from the previous one.
	/// </summary>
	public EffectsTests () {
		Host.Reset ();
		PlayerCustomizationManager.mainCamOff = false;
		MainMenuManager.Instance = null;
		Constants.enableControls = true;
		// -0.1 is the y the blinking disc is expected to drop to in
		// DiscDropsAndBlinksUntilDeactivated.
		BlinkScript.WarningDiscHeight = -0.1f;
	}

	// A child of parent, built inactive so its pose is set before T wakes; activate it after wiring.
	static T Add<T> (string name, GameObject parent, Vector3 at, string tag = "Untagged") where T : Component {
		GameObject go = new GameObject (name);
		go.SetActive (false);
		// With worldPositionStays false, the pose set next is local to the parent; with no parent
		// the object stays at the scene root and at is its world position.
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		go.transform.localPosition = at;
		go.tag = tag;
		return go.AddComponent<T> ();
	}

	// Unity sends a trigger message only while both colliders are enabled and their objects active.
	static void Trigger (Component receiver, Collider zone, Collider other) {
		// Because the enabled flags are checked here, a zone that disables its own collider after
		// a hit turns every later Trigger call into a no-op; EnemyInZoneTurnsCameraOnce relies on
		// that.
		if (zone.enabled && other.enabled && zone.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
			receiver.gameObject.SendMessage ("OnTriggerEnter", other);
	}

	static CameraShake Shaker (LevelScene level) {
		// Local (0, 2, -10) under the level camera is the rest pose that the shake tests expect
		// the camera to return to exactly.
		Camera cam = Add<Camera> ("ShakeCamera", level.camera.gameObject, new Vector3 (0, 2, -10));
		// The shake is added while the object is still inactive, so it starts from the pose set
		// above once the next line activates it.
		CameraShake shaker = cam.gameObject.AddComponent<CameraShake> ();
		cam.gameObject.SetActive (true);
		return shaker;
	}

	static CameraRotate Zone (LevelScene level) {
		BoxCollider box = Add<BoxCollider> ("EnemyZone", null, Vector3.zero);
		box.isTrigger = true;
		CameraRotate rotate = box.gameObject.AddComponent<CameraRotate> ();
		rotate.CAM = level.camera.gameObject;
		// A 90 degree turn is why the tests accept an eulerAngles.y between 89 and 91.
		rotate.angle = 90;
		rotate.colider = box;
		box.gameObject.SetActive (true);
		return rotate;
	}

	static Level6Colliders Meshes (LevelScene level) {
		Level6Colliders swap = level.player.gameObject.AddComponent<Level6Colliders> ();
		// mesh starts active and OnMesh inactive; GuardedCases expects an Untagged hit to leave
		// exactly this state.
		swap.mesh = new GameObject ("Mesh");
		swap.OnMesh = new GameObject ("OnMesh");
		swap.OnMesh.SetActive (false);
		return swap;
	}

	static Collider Collider (string tag, GameObject parent = null) {
		// The tag string is also used as the object name; the tests pass enemyColider, OffMesh,
		// OnMesh, Player and Untagged.
		BoxCollider box = Add<BoxCollider> (tag, parent, Vector3.zero, tag);
		box.gameObject.SetActive (true);
		return box;
	}

	[Fact]
	public void ShakeStaysInXAndYThenReturnsToRest () {
		CameraShake shaker = Shaker (LevelScene.Build ());
		Transform cam = shaker.transform;
		shaker.shake = 0.5f;
		// Each of the four 0.125 s steps must keep the camera within 0.7 of its rest x and y, with
		// z untouched. The steps add up to the 0.5 set in shake.
		for (int i = 0; i < 4; i++) {
			Host.Step (0.125f);
			Assert.InRange (cam.localPosition.x, -0.7f, 0.7f);
			Assert.InRange (cam.localPosition.y, 1.3f, 2.7f);
			Assert.Equal (-10f, cam.localPosition.z);
		}
		// This fifth step takes the total to 0.625 s, so shake must be spent and the camera back
		// on (0, 2, -10) with no offset left.
		Host.Step (0.125f);
		Assert.Equal (0f, shaker.shake);
		Assert.Equal (new Vector3 (0, 2, -10), cam.localPosition);
	}

	[Fact]
	public void EnemyInZoneTurnsCameraOnce () {
		LevelScene level = LevelScene.Build ();
		CameraRotate zone = Zone (level);
		Collider enemy = Collider ("enemyColider", level.enemy);
		level.begin.gameObject.SendMessage ("onMissionContinuePressed");
		Trigger (zone, zone.colider, enemy);
		// The first enemy hit must disable the zone's own collider, so the Trigger calls in the
		// loop deliver nothing. After 5 s the camera must be at y 90, not 180, and x and z must
		// stay 0.
		Assert.False (zone.colider.enabled);
		for (int i = 0; i < 2; i++) {
			Host.Run (5f, 0.1f);
			Trigger (zone, zone.colider, enemy);
			Vector3 euler = level.camera.transform.eulerAngles;
			Assert.InRange (euler.y, 89f, 91f);
			Assert.Equal (0f, euler.x);
			Assert.Equal (0f, euler.z);
		}
	}

	[Fact]
	public void CloudMovesOneUnitEachFrame () {
		Transform cloud = MenuScene.Build ().cloud.transform;
		// Steps of 0.1, 0.5 and 0.01 s still give exactly three units of -x, so the cloud's move
		// does not scale with the frame time.
		Host.Step (0.1f);
		Host.Step (0.5f);
		Host.Step (0.01f);
		Assert.Equal (new Vector3 (-3, 100, 0), cloud.position);
	}

	[Fact]
	public void DiscDropsAndBlinksUntilDeactivated () {
		LevelScene.Build ();
		Renderer disc = Add<Renderer> ("WarningDisc", null, new Vector3 (3, 5, 2));
		disc.gameObject.AddComponent<BlinkScript> ().BlinkTime = 0.5f;
		disc.gameObject.SetActive (true);
		// Trace with BlinkTime 0.5: at 0.25 s the disc has dropped to WarningDiscHeight, keeping x
		// and z, and at 0.5 s it is hidden. A further 0.5 s shows it again.
		Host.Step (0.25f);
		Assert.Equal (new Vector3 (3, -0.1f, 2), disc.transform.position);
		Host.Step (0.25f);
		Assert.False (disc.enabled);
		Host.Run (0.5f, 0.25f);
		Assert.True (disc.enabled);
		Host.Run (0.5f, 0.25f);
		// While the object is inactive for 1 s the renderer must stay off. After reactivation the
		// cycle restarts: hidden at 0.25 s and shown at 0.5 s.
		disc.gameObject.SetActive (false);
		Host.Run (1f, 0.25f);
		Assert.False (disc.enabled);
		disc.gameObject.SetActive (true);
		Host.Step (0.25f);
		Assert.False (disc.enabled);
		Host.Step (0.25f);
		Assert.True (disc.enabled);
	}

	[Fact]
	public void ZonesSwapLevel6Meshes () {
		LevelScene level = LevelScene.Build (6);
		Level6Colliders swap = Meshes (level);
		// An OffMesh hit hides mesh and shows OnMesh. A later OnMesh hit shows mesh again but
		// leaves OnMesh active.
		Trigger (swap, level.playerCollider, Collider ("OffMesh"));
		Assert.False (swap.mesh.activeSelf);
		Assert.True (swap.OnMesh.activeSelf);
		Trigger (swap, level.playerCollider, Collider ("OnMesh"));
		Assert.True (swap.mesh.activeSelf);
		Assert.True (swap.OnMesh.activeSelf);
	}

	[Fact]
	public void PlayButtonPulsesWithoutEnd () {
		MenuScene menu = MenuScene.Build ();
		GameObject button = menu.playButtonAnimation.gameObject;
		// No tween runs before the first frame. After 5 s one must still be running on the button,
		// and no exception may have been logged.
		Assert.False (LeanTween.isTweening (button));
		Host.Run (5f);
		Assert.True (LeanTween.isTweening (button));
		Assert.DoesNotContain (Host.Log, line => line.StartsWith ("Exception:"));
	}

	[Fact]
	public void MenuCameraIsOffWhileShopIsOpen () {
		MenuScene menu = MenuScene.Build ();
		// 0.7 s lets the menu's startup, including the 0.5 s menu manager switch, finish before
		// the shop flag is changed.
		Host.Run (0.7f, 0.1f);
		PlayerCustomizationManager.mainCamOff = true;
		menu.shop.playButton.SetActive (false);
		Host.Step (0.1f);
		Assert.False (menu.camera.gameObject.activeSelf);
		// The camera script is expected to read the flag each frame. After PlayerOutOfCurrency
		// clears it, the next frame must bring back both the camera and the shop's play button.
		menu.shop.PlayerOutOfCurrency ();
		Assert.False (PlayerCustomizationManager.mainCamOff);
		Host.Step (0.1f);
		Assert.True (menu.camera.gameObject.activeSelf);
		Assert.True (menu.shop.playButton.activeSelf);
	}

	[Fact]
	public void MenuManagerIsSwitchedOnAfterHalfASecond () {
		MenuScene menu = MenuScene.Build ();
		// At 0.3 s the manager is still off and no Instance is set; by 0.7 s it is active and
		// registered as MainMenuManager.Instance.
		Host.Run (0.3f, 0.1f);
		Assert.False (menu.menuManager.gameObject.activeSelf);
		Assert.Null (MainMenuManager.Instance);
		Host.Run (0.4f, 0.1f);
		Assert.True (menu.menuManager.gameObject.activeSelf);
		Assert.Same (menu.menuManager, MainMenuManager.Instance);
	}

	[Fact]
	public void GuardedCases () {
		LevelScene level = LevelScene.Build (6);
		CameraShake shaker = Shaker (level);
		// A negative shake is treated as none: it reads back as 0 and the camera does not leave
		// its rest pose.
		shaker.shake = -1f;
		Host.Step (0.125f);
		Assert.Equal (0f, shaker.shake);
		Assert.Equal (new Vector3 (0, 2, -10), shaker.transform.localPosition);

		CameraRotate zone = Zone (level);
		// A Player-tagged collider is not an enemy, so the zone keeps its collider enabled and the
		// camera stays at y 0.
		Trigger (zone, zone.colider, Collider ("Player"));
		Host.Run (1f, 0.1f);
		Assert.True (zone.colider.enabled);
		Assert.Equal (0f, level.camera.transform.eulerAngles.y);

		Level6Colliders swap = Meshes (level);
		Trigger (swap, level.playerCollider, Collider ("Untagged"));
		Assert.True (swap.mesh.activeSelf);
		Assert.False (swap.OnMesh.activeSelf);

		Transform cloud = MenuScene.Build ().cloud.transform;
		// Wrap-around: from -549 one frame reaches -550, and the next frame must jump to +550 with
		// y and z kept.
		cloud.position = new Vector3 (-549, 100, 0);
		Host.Step ();
		Assert.Equal (-550f, cloud.position.x);
		Host.Step ();
		Assert.Equal (new Vector3 (550, 100, 0), cloud.position);
	}
}
