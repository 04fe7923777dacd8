/*
 * Tests for ItemUpgradeManager's static upgrade state around the air gun stats in
 * PreferenceManager. LoadBackup copies the stored stats and marks an upgrade pending, itemUpgraded
 * adds to the cash and gold deltas, and Reset writes the copy back. UpgradeItems reports the
 * totals to GameServer through a callback. Each test runs after Host.Reset, and LoadBackup comes
 * before any change it must undo.
 */
using UnityEngine;
using Xunit;

// The weapon-upgrade screen lies outside this repository: each test makes its calls as it would.
public class ItemUpgradeTests {

	public ItemUpgradeTests () {
		Host.Reset ();
	}

	[Fact]
	public void LoadBackupCopiesStatsOnceWhilePending () {
		PreferenceManager.setAirGunDamage (0, 12.5f);
		PreferenceManager.setAirGunDamageLevel (0, 2);
		PreferenceManager.setAirGunZoom (3, 4f);
		PreferenceManager.setAirGunZoomLevel (3, 1);
		// A leftover cash delta of -7 must be cleared to 0 by LoadBackup.
		ItemUpgradeManager.setCashDelta (-7);

		ItemUpgradeManager.LoadBackup ();

		Assert.Equal (12.5f, ItemUpgradeManager.getAirGunDamage (0));
		Assert.Equal (2, ItemUpgradeManager.getAirGunDamageLevel (0));
		Assert.Equal (4f, ItemUpgradeManager.getAirGunZoom (3));
		Assert.Equal (1, ItemUpgradeManager.getAirGunZoomLevel (3));
		Assert.True (ItemUpgradeManager.getIsUpgradePending ());
		Assert.Equal (0, ItemUpgradeManager.getCashDelta ());
		Assert.Equal (0, ItemUpgradeManager.getGoldDelta ());

		PreferenceManager.setAirGunDamage (0, 20f);
		// While an upgrade is pending a second LoadBackup must not copy again, so the backup keeps
		// 12.5 and not the new 20.
		ItemUpgradeManager.LoadBackup ();
		Assert.Equal (12.5f, ItemUpgradeManager.getAirGunDamage (0));
	}

	[Fact]
	public void UpgradesAddUpTheirDeltas () {
		ItemUpgradeManager.LoadBackup ();
		ItemUpgradeManager.itemUpgraded (-100, 0);
		// Deltas add up: cash -100 + -50 = -150 and gold 0 + -3 = -3.
		ItemUpgradeManager.itemUpgraded (-50, -3);

		Assert.Equal (-150, ItemUpgradeManager.getCashDelta ());
		Assert.Equal (-3, ItemUpgradeManager.getGoldDelta ());
	}

	[Fact]
	public void ResetWritesTheBackupBackAndClearsThePendingUpgrade () {
		PreferenceManager.setAirGunCapacity (1, 30f);
		PreferenceManager.setAirGunStabilityLevel (2, 1);
		ItemUpgradeManager.LoadBackup ();
		PreferenceManager.setAirGunCapacity (1, 45f);
		PreferenceManager.setAirGunStabilityLevel (2, 3);
		ItemUpgradeManager.itemUpgraded (-100, -5);

		// Reset must restore 30 and 1 over the upgraded 45 and 3 and clear the pending flag and
		// deltas, so the next LoadBackup takes a fresh copy (50).
		ItemUpgradeManager.Reset ();

		Assert.Equal (30f, PreferenceManager.getAirGunCapacity (1));
		Assert.Equal (1, PreferenceManager.getAirGunStabilityLevel (2));
		Assert.False (ItemUpgradeManager.getIsUpgradePending ());
		Assert.Equal (0, ItemUpgradeManager.getCashDelta ());
		Assert.Equal (0, ItemUpgradeManager.getGoldDelta ());

		PreferenceManager.setAirGunCapacity (1, 50f);
		ItemUpgradeManager.LoadBackup ();
		Assert.Equal (50f, ItemUpgradeManager.getAirGunCapacity (1));

		// Clearing the backup zeroes the copied values.
		ItemUpgradeManager.clearBackupData ();
		Assert.Equal (0f, ItemUpgradeManager.getAirGunCapacity (1));
		Assert.Equal (0, ItemUpgradeManager.getAirGunStabilityLevel (2));
	}

	[Fact]
	public void UpgradeItemsSendsTheTotalsToTheServer () {
		MonoBehaviour screen = new GameObject ("UpgradeScreen").AddComponent<MainMenu> ();
		ItemUpgradeManager.LoadBackup ();
		ItemUpgradeManager.itemUpgraded (-100, 0);
		ItemUpgradeManager.itemUpgraded (-50, -3);
		ServerConstants.ResponceStatusCodes? status = null;
		string message = null;

		ItemUpgradeManager.UpgradeItems (screen, (code, msg) => {
			status = code;
			message = msg;
		});
		// The callback must not fire during the call; it reports Success one frame later, after
		// the server has received -150 cash and -3 gold.
		Assert.Null (status);
		Host.Step ();

		Assert.Equal (ServerConstants.ResponceStatusCodes.Success, status);
		Assert.False (string.IsNullOrEmpty (message));
		Assert.Equal (-150, GameServer.ReceivedCashDelta);
		Assert.Equal (-3, GameServer.ReceivedGoldDelta);
	}
}
