/*
 * Adds the player's climb, jump and balance-walk scripts and small level helpers to a freshly
 * built level scene, fills their fields by hand, and checks what each does to the player's
 * rigidbody constraints, agent, animator parameters, sounds and positions over fixed amounts of
 * simulated time. Obj and Sound make bare objects, Enter fakes a trigger contact from a new
 * collider carrying a given tag, and Balance wires a PlayerBalanceWalk to the level's player. The
 * constructor resets the player-state statics these scripts read, so no test depends on what an
 * earlier one left set.
 */
using UnityEngine;
using Xunit;

// Level traversal on the level scene: the player's climb, jump and balance scripts, the level's
// zones and movers; triggers, clip events and hits arrive by SendMessage as Unity delivers them.
public class TraversalTests {

	public TraversalTests () {
		Host.Reset ();
		// Climbing and other player states live in statics that survive Host.Reset.
		PlayerClimbUp.isPlayerClimbong = false;
		Constants.enableControls = true;
		Constants.isHangingWithObject = false;
		Constants.isPlayerDizzy = false;
		Constants.isPlayerSittingOnChair = false;
		Constants.inTruck = false;
		SpawnPanda.enableLittlePanda = false;
	}

	static GameObject Obj (string name, bool active = true) {
		GameObject go = new GameObject (name);
		// The active flag lets an object start hidden, as the jump collider does.
		go.SetActive (active);
		return go;
	}

	static AudioSource Sound () { return Obj ("Sound").AddComponent<AudioSource> (); }

	// A collider tagged as the zone or body part that touches the receiver.
	static void Enter (Component receiver, string tag) {
		// The object is named after its tag, and its collider is the OnTriggerEnter argument.
		GameObject go = Obj (tag);
		go.tag = tag;
		receiver.gameObject.SendMessage ("OnTriggerEnter", go.AddComponent<BoxCollider> ());
	}

	static PlayerBalanceWalk Balance (LevelScene level) {
		// Each foot gets its own AudioSource, so volume changes can be read per foot.
		PlayerBalanceWalk walk = level.player.gameObject.AddComponent<PlayerBalanceWalk> ();
		walk.playerRigidBody = level.playerBody;
		walk.playerHealthController = level.playerHealth;
		walk.playerAgent = level.playerAgent;
		walk.playerController = level.player;
		walk.leftFoot = Sound ();
		walk.rightFoot = Sound ();
		return walk;
	}

	[Fact]
	public void LedgeClimbHoldsTheFlagUntilASecondAfterLanding () {
		LevelScene level = LevelScene.Build ();
		GameObject player = level.player.gameObject;
		PlayerClimbUp climb = player.AddComponent<PlayerClimbUp> ();
		climb.playerRigidBody = level.playerBody;
		climb.playerAgent = level.playerAgent;
		climb.playerController = level.player;
		climb.btn = Obj ("ClimbButton");
		climb.jumpCol = Obj ("JumpCollider");
		climb.climbSound = Sound ();
		DetectPlayer ledge = Obj ("Ledge").AddComponent<DetectPlayer> ();
		// The ledge's DetectPlayer passes contacts on to the climb script; the step runs start-up.
		ledge.PlayerClimbComponent = climb;
		Host.Step ();

		// Touching the ledge sets the static climbing flag, hides the jump collider, freezes
		// rotation only, plays the climb sound and sets IsClimb.
		Enter (ledge, "playerClimb");
		Assert.True (PlayerClimbUp.isPlayerClimbong);
		Assert.False (climb.jumpCol.activeSelf);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, level.playerBody.constraints);
		Assert.True (climb.climbSound.isPlaying);
		Assert.True (level.playerAnim.GetBool ("IsClimb"));
		climb.climbSound.Stop ();
		// A second touch while climbing does not start the sound again.
		Enter (ledge, "playerClimb");
		Assert.False (climb.climbSound.isPlaying);

		// These handlers are called by the climb's animation events.
		player.SendMessage ("DisableAgent");
		Assert.False (level.playerAgent.enabled);
		player.SendMessage ("DisableButton");
		Assert.False (climb.btn.activeSelf);
		player.SendMessage ("EnableAgent");
		Assert.True (level.playerAgent.enabled);
		// The flag clears between 0.9 and 1.1 s after EnableAgent.
		Host.Run (0.9f);
		Assert.True (PlayerClimbUp.isPlayerClimbong);
		Host.Run (0.2f);
		Assert.False (PlayerClimbUp.isPlayerClimbong);
	}

	[Fact]
	public void NoClimbZoneHidesTheButtonForThePlayerOnly () {
		LevelScene level = LevelScene.Build ();
		ClimbButtonDisable zone = Obj ("NoClimbZone").AddComponent<ClimbButtonDisable> ();
		zone.climbButton = Obj ("ClimbButton");

		// An enemy-tagged collider is ignored; only the level's player collider hides the button.
		Enter (zone, Constants.TANK3D_TAG_ENEMY);
		Assert.True (zone.climbButton.activeSelf);
		zone.gameObject.SendMessage ("OnTriggerEnter", level.playerCollider);
		Assert.False (zone.climbButton.activeSelf);
	}

	[Fact]
	public void JumpDownPushesThePlayerForwardAndRestoresTheAgent () {
		LevelScene level = LevelScene.Build ();
		GameObject player = level.player.gameObject;
		PlayerJump jump = player.AddComponent<PlayerJump> ();
		jump.playerAgent = level.playerAgent;
		jump.playerAnimator = level.playerAnim;
		jump.playerRigidBody = level.playerBody;
		// With force 3 and the player turned 90 degrees, forward is +x, so the push ends at (3, 0,
		// 0).
		jump.jumpForce = 3;
		jump.colloider1 = Obj ("JumpCollider", false);
		jump.climbColloider = Obj ("ClimbCollider");
		jump.JumpSound = Sound ();
		player.transform.rotation = Quaternion.Euler (0, 90, 0);

		// jumpOff shows colloider1; jumpOn hides it and the climb collider, freezes Y, plays the
		// sound and sets playerJumpDown.
		Enter (jump, "jumpOff");
		Assert.True (jump.colloider1.activeSelf);
		Enter (jump, "jumpOn");
		Assert.False (jump.climbColloider.activeSelf);
		Assert.False (jump.colloider1.activeSelf);
		Assert.Equal (RigidbodyConstraints.FreezePositionY, level.playerBody.constraints);
		Assert.True (jump.JumpSound.isPlaying);
		Assert.True (level.playerAnim.GetBool ("playerJumpDown"));

		player.SendMessage ("DisableAgentJump");
		Assert.False (level.playerAgent.enabled);
		// Clears all constraints and moves the player 3 units along its forward.
		player.SendMessage ("PlayerForceInForward");
		Assert.Equal (RigidbodyConstraints.None, level.playerBody.constraints);
		Assert.Equal (new Vector3 (3, 0, 0), player.transform.position);
		// EnableAgent also restores FreezeRotation and the climb collider.
		player.SendMessage ("EnableAgent");
		Assert.True (level.playerAgent.enabled);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, level.playerBody.constraints);
		Assert.True (jump.climbColloider.activeSelf);
	}

	[Fact]
	public void BalanceWalkHalvesTheFootstepsOnceUntilItsEnd () {
		LevelScene level = LevelScene.Build ();
		PlayerBalanceWalk walk = Balance (level);

		// Entering halves both footstep volumes, sets the animator flag and keeps the joystick
		// free.
		Enter (walk, "balanceWalk");
		Assert.Equal (0.5f, walk.leftFoot.volume);
		Assert.Equal (0.5f, walk.rightFoot.volume);
		Assert.True (level.playerAnim.GetBool ("playerBalanceWalk"));
		Assert.False (level.player.JamJoystick);
		Assert.Equal ((RigidbodyConstraints)116, level.playerBody.constraints);
		Host.Run (0.05f);
		Assert.True (level.playerAgent.enabled);
		// A second entry keeps the volume at 0.5 instead of halving it again; the agent is off by
		// 0.1 s.
		Enter (walk, "balanceWalk");
		Assert.Equal (0.5f, walk.leftFoot.volume);
		Host.Run (0.05f);
		Assert.False (level.playerAgent.enabled);

		// The end zone restores full volume, FreezeRotation and the agent.
		Enter (walk, "balanceWalkEnd");
		Assert.Equal (1f, walk.leftFoot.volume);
		Assert.Equal (1f, walk.rightFoot.volume);
		Assert.False (level.playerAnim.GetBool ("playerBalanceWalk"));
		Assert.Equal (RigidbodyConstraints.FreezeRotation, level.playerBody.constraints);
		Assert.True (level.playerAgent.enabled);
	}

	[Fact]
	public void FallFromTheBeamKillsThePlayerAfterTheFall () {
		LevelScene level = LevelScene.Build ();
		PlayerBalanceWalk walk = Balance (level);
		Enter (walk, "balanceWalk");

		// Falling swaps the balance animation for fallDown and frees the body.
		Enter (walk, "fallDown");
		Assert.False (level.playerAnim.GetBool ("playerBalanceWalk"));
		Assert.True (level.playerAnim.GetBool ("fallDown"));
		Assert.Equal (RigidbodyConstraints.FreezeRotation, level.playerBody.constraints);
		Host.Run (1.7f);
		// Health stays 100 until 1.7 s and is 100 - 1000 = -900 by 1.9 s, when the player counts
		// as dead.
		Assert.Equal (100f, level.playerHealth.health);
		Host.Run (0.2f);
		Assert.Equal (-900f, level.playerHealth.health);
		Assert.True (level.player.isDead);
	}

	[Fact]
	public void TunnelMovesThePlayerRootToItsEndBehindAFade () {
		LevelScene level = LevelScene.Build ();
		tunnelpassgae tunnel = Obj ("Tunnel").AddComponent<tunnelpassgae> ();
		tunnel.fadeIn = Obj ("FadeIn", false);
		tunnel.end_position_offset = new Vector3 (0, 0, 20);
		Transform player = level.player.transform;
		player.localPosition = new Vector3 (1, 0, 0);
		// The tunnel's end lies 20 along z; the player starts at local x = 1.
		Host.Step ();

		// An untagged collider that is not the player changes nothing.
		Enter (tunnel, "Untagged");
		Assert.False (tunnel.fadeIn.activeSelf);
		Assert.True (level.playerAgent.enabled);
		Assert.False (level.fadeSound.isPlaying);
		// The player's collider turns the fade on, disables the agent, plays the fade sound and
		// puts the player at (1, 0, 20).
		tunnel.gameObject.SendMessage ("OnTriggerEnter", level.playerCollider);
		Assert.True (tunnel.fadeIn.activeSelf);
		Assert.False (level.playerAgent.enabled);
		Assert.True (level.fadeSound.isPlaying);
		Assert.Equal (new Vector3 (1, 0, 20), player.position);
		// By 0.4 s the player is back at local (1, 0, 0) with the agent on.
		Host.Run (0.4f);
		Assert.Equal (new Vector3 (1, 0, 0), player.localPosition);
		Assert.True (level.playerAgent.enabled);
		// The fade stays up past 10.9 s and is gone by 11.2 s.
		Host.Run (10.5f);
		Assert.True (tunnel.fadeIn.activeSelf);
		Host.Run (0.3f);
		Assert.False (tunnel.fadeIn.activeSelf);
	}

	[Fact]
	public void WalkerBlendWalksWhenMovedAndStopsWhenStill () {
		LevelScene.Build ();
		GameObject walker = Obj ("Walker");
		EnterExitDoor door = walker.AddComponent<EnterExitDoor> ();
		door.Anim = walker.AddComponent<Animator> ();
		door.overrideMovement = false;
		Host.Step ();

		// Moving two units in one frame sets Translate to 1; a still frame sets it back to 0.
		walker.transform.position = new Vector3 (2, 0, 0);
		Host.Step ();
		Assert.Equal (1f, door.Anim.GetFloat ("Translate"));
		Host.Step ();
		Assert.Equal (0f, door.Anim.GetFloat ("Translate"));
		// With overrideMovement on, movement leaves Translate at 0.
		door.overrideMovement = true;
		walker.transform.position = new Vector3 (4, 0, 0);
		Host.Step ();
		Assert.Equal (0f, door.Anim.GetFloat ("Translate"));
	}

	[Fact]
	public void PushShovesOnlyLooseBodiesSideways () {
		LevelScene.Build ();
		GameObject pusher = Obj ("Pusher");
		pusher.AddComponent<CharacterController> ();
		// Push power 2 scales the hit direction.
		pusher.AddComponent<CharacterControllerPhysicsPush> ().pushPower = 2;
		Rigidbody box = Obj ("Box").AddComponent<Rigidbody> (), held = Obj ("Held").AddComponent<Rigidbody> ();
		held.isKinematic = true;
		System.Action<Rigidbody, float> hit = (body, y) => pusher.SendMessage ("OnControllerColliderHit",
			new ControllerColliderHit (body.gameObject.AddComponent<BoxCollider> (), new Vector3 (0.6f, y, 0.8f)));

		// Kinematic bodies are not pushed, and neither is a hit pointing 0.5 downward; at -0.2 the
		// box gets (0.6, 0, 0.8) * 2 = (1.2, 0, 1.6), with the vertical part dropped.
		hit (held, -0.2f);
		Assert.Equal (Vector3.zero, held.velocity);
		hit (box, -0.5f);
		Assert.Equal (Vector3.zero, box.velocity);
		hit (box, -0.2f);
		Assert.Equal (new Vector3 (1.2f, 0, 1.6f), box.velocity);
	}

	[Fact]
	public void LaddersAndAthleteTriggerStayInTheirLevelOnly () {
		// Built as level 5: the ladder for level 5 stays, the one for level 7 hides, and the
		// athlete collider hides outside the tutorial level.
		LevelScene.Build (5);
		GameObject here = Obj ("Ladder5"), other = Obj ("Ladder7"), athlete = Obj ("AthleteTutorialCollider");
		here.AddComponent<EnableLadders> ().levelToCome = 5;
		other.AddComponent<EnableLadders> ().levelToCome = 7;
		athlete.AddComponent<AthleteTutorialCollider> ();
		Host.Step ();
		Assert.True (here.activeSelf);
		Assert.False (other.activeSelf);
		Assert.False (athlete.activeSelf);

		// With the tutorial level selected, a newly made athlete collider stays active.
		Constants.Selected_Level = Constants.MagicMoveTutoral;
		athlete = Obj ("AthleteTutorialCollider");
		athlete.AddComponent<AthleteTutorialCollider> ();
		Host.Step ();
		Assert.True (athlete.activeSelf);
	}

	[Fact]
	public void FollowHelperMovesItsParentByTheChildOffset () {
		LevelScene.Build ();
		GameObject parent = Obj ("Parent"), child = Obj ("Child");
		// The parent is turned 90 degrees with the child one unit ahead locally; after one step
		// the parent is at (1, 0, -1).
		parent.transform.rotation = Quaternion.Euler (0, 90, 0);
		child.transform.SetParent (parent.transform, false);
		child.transform.localPosition = new Vector3 (0, 0, 1);
		child.AddComponent<temp_follow> ();

		Host.Step ();
		Assert.Equal (new Vector3 (1, 0, -1), parent.transform.position);
	}

	[Fact]
	public void RunspeedMovesAlongZWhileTheAnimatorRuns () {
		LevelScene.Build ();
		RootMotionScript runner = Obj ("Runner").AddComponent<RootMotionScript> ();
		Animator anim = runner.GetComponent<Animator> ();
		// Runspeed 2 moves the runner 2 units along z per second while the animator is enabled;
		// disabling it stops the movement.
		anim.SetFloat ("Runspeed", 2);

		Host.Run (1f);
		Assert.Equal (new Vector3 (0, 0, 2), runner.transform.position);
		anim.enabled = false;
		Host.Run (1f);
		Assert.Equal (new Vector3 (0, 0, 2), runner.transform.position);
	}
}
