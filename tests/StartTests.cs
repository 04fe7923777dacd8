using CnControls;
using UnityEngine;
using Xunit;

// The start: the level scene as the example loads it, from the begin button to the first steps.
public class StartTests {

	[Fact]
	public void LevelStartsAndPlayerTurnsToTheJoystick () {
		Host.Reset ();
		// What code outside src (and other tests) could leave set.
		Constants.enableControls = true;
		Constants.isHangingWithObject = false;
		Constants.isPlayerSittingOnChair = false;
		Constants.isPlayerDizzy = false;
		Constants.inTruck = false;
		SpawnPanda.enableLittlePanda = false;
		PlayerCustomizeSelectPlayer.playerNum = 0;
		LevelScene level = LevelScene.Build ();

		Host.Run (4.9f);
		Assert.False (level.beginButton.activeSelf);
		Host.Run (0.1f);
		Assert.True (level.beginButton.activeSelf);
		Assert.True (level.beginButtonAnimate.activeSelf);
		Assert.False (level.hudItems.activeSelf);
		Assert.Equal (0f, level.playerAnim.GetFloat ("Translate"));

		level.begin.gameObject.SendMessage ("onMissionContinuePressed");
		Assert.True (level.hudItems.activeInHierarchy);

		CnInputManager.SetAxis ("Horizontal", 0.8f);
		CnInputManager.SetAxis ("Vertical", 0.8f);
		Host.Run (0.5f);
		Assert.Equal (Vector3.forward, level.camera.transform.forward);
		Assert.InRange (level.player.transform.eulerAngles.y, 44.9f, 45.1f);
		Assert.True (level.playerAnim.GetFloat ("Translate") > 0f);
		Assert.DoesNotContain (Host.Log, line => line.StartsWith ("Exception:") || line.StartsWith ("Error:"));
	}
}
