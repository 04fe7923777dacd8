/*
 * Wraps PlayerPrefs with named keys and typed getters and setters. Each getter supplies a default
 * for an absent key: 0 for tutorials, balances and customization, 1 for level number and equipped
 * item, and the STATCONSTANTS minimum for gun stats. Air gun keys append the index to a base name,
 * such as AirGunDamage2; the stats are floats and their upgrade levels ints. No method here calls
 * PlayerPrefs.Save, so writes reach disk when Unity next saves preferences, for example on quit.
 */
using UnityEngine;

/// <summary>
/// Saved player data. Tutorial flags are 1 once that tutorial is done, 0 before.
/// </summary>
public static class PreferenceManager {

	/// <summary>
	/// These strings identify the saved values; renaming one makes existing saves read as the
	/// default.
	/// </summary>
	const string KEY_MOVEMENT_TUTORIAL = "MovementTutorial";
	const string KEY_FIGHT_TUTORIAL = "FightTutorial";
	const string KEY_FIRE_EXTINGUISHER_TUTORIAL = "FireExtinguisherTutorial";
	const string KEY_CART_TUTORIAL = "CartTutorial";
	const string KEY_SUPER_MOVE_TUTORIAL = "SuperMoveTutorial";
	const string KEY_MAGIC_MOVE_TUTORIAL = "MagicMoveTutorial";
	const string KEY_PANDA_TUTORIAL = "PandaTutorial";
	const string KEY_CAMERA_TUTORIAL = "CameraTutorial";
	const string KEY_CLIMB_TUTORIAL = "ClimbTutorial";

	const string KEY_PLAYER_COINS = "PlayerCoins";
	const string KEY_PLAYER_CASH = "PlayerCash";
	const string KEY_LEVEL_NUMBER = "LevelNumber";
	const string KEY_ITEM_EQUIPPED = "ItemEquipped";
	const string KEY_PLAYER_CAP = "PlayerCapNum";
	const string KEY_PLAYER_GLASSES = "PlayerGlasses";
	const string KEY_ADS_REMOVED = "AdsRemoved";

	// Tutorials

	public static int getMovementtutorial () {
		return PlayerPrefs.GetInt (KEY_MOVEMENT_TUTORIAL, 0);
	}

	public static int getFighttutorial () {
		return PlayerPrefs.GetInt (KEY_FIGHT_TUTORIAL, 0);
	}

	public static int GetFireExtinguisherTutorial () {
		return PlayerPrefs.GetInt (KEY_FIRE_EXTINGUISHER_TUTORIAL, 0);
	}

	public static int getcarttutorial () {
		return PlayerPrefs.GetInt (KEY_CART_TUTORIAL, 0);
	}

	public static int getSuperMovetutorial () {
		return PlayerPrefs.GetInt (KEY_SUPER_MOVE_TUTORIAL, 0);
	}

	/// <summary>
	/// Only the super-move and magic-move tutorials have setters here; each writes 1, marking that
	/// step done.
	/// </summary>
	public static void setSuperMoveTutorial () {
		PlayerPrefs.SetInt (KEY_SUPER_MOVE_TUTORIAL, 1);
	}

	public static int getMagicMovetutorial () {
		return PlayerPrefs.GetInt (KEY_MAGIC_MOVE_TUTORIAL, 0);
	}

	public static void setMagicMovetutorial () {
		PlayerPrefs.SetInt (KEY_MAGIC_MOVE_TUTORIAL, 1);
	}

	public static int GetPandaTutorial () {
		return PlayerPrefs.GetInt (KEY_PANDA_TUTORIAL, 0);
	}

	public static int getCameraTutorial () {
		return PlayerPrefs.GetInt (KEY_CAMERA_TUTORIAL, 0);
	}

	public static int getClimbTutorial () {
		return PlayerPrefs.GetInt (KEY_CLIMB_TUTORIAL, 0);
	}

	// Balances: coins = gold, cash = gems

	public static int getPlayerCoins () {
		return PlayerPrefs.GetInt (KEY_PLAYER_COINS, 0);
	}

	public static void setPlayerCoins (int coins) {
		PlayerPrefs.SetInt (KEY_PLAYER_COINS, coins);
	}

	/// <summary>
	/// Reads the stored value and then writes it back, so a negative amount subtracts: with 120
	/// stored, incrementPlayerCoins(-50) saves 70.
	/// </summary>
	public static void incrementPlayerCoins (int coins) {
		setPlayerCoins (getPlayerCoins () + coins);
	}

	public static int getPlayerCash () {
		return PlayerPrefs.GetInt (KEY_PLAYER_CASH, 0);
	}

	public static void setPlayerCash (int cash) {
		PlayerPrefs.SetInt (KEY_PLAYER_CASH, cash);
	}

	public static void incrementPlayerCash (int cash) {
		setPlayerCash (getPlayerCash () + cash);
	}

	// Progress and equipment

	public static int getLevelNumber () {
		// Unlike the other ints this defaults to 1, so an absent key reads as level 1.
		return PlayerPrefs.GetInt (KEY_LEVEL_NUMBER, 1);
	}

	public static int getItemEquipped () {
		// The default of 1 matches the 1-based id of Constants.WeaponInfo.
		return PlayerPrefs.GetInt (KEY_ITEM_EQUIPPED, 1);
	}

	// Customization: 0 = none chosen, else 1-based

	public static int GetPlayerCapNum () {
		return PlayerPrefs.GetInt (KEY_PLAYER_CAP, 0);
	}

	public static void SetPlayerCapNum (int cap) {
		PlayerPrefs.SetInt (KEY_PLAYER_CAP, cap);
	}

	public static int GetPlayerGlasses () {
		return PlayerPrefs.GetInt (KEY_PLAYER_GLASSES, 0);
	}

	public static void SetPlayerGlasses (int glasses) {
		PlayerPrefs.SetInt (KEY_PLAYER_GLASSES, glasses);
	}

	public static bool AdsRemoved {
		// Stored as an int; only exactly 1 reads as true.
		get { return PlayerPrefs.GetInt (KEY_ADS_REMOVED, 0) == 1; }
		set { PlayerPrefs.SetInt (KEY_ADS_REMOVED, value ? 1 : 0); }
	}

	// Air guns (index 0..3). ItemUpgradeManager backs these keys up under "bkp" + key.

	/// <summary>
	/// Attack of gun index: its damage stat.
	/// </summary>
	public static float getAirGunAttack (int index) {
		// Attack is the damage stat itself, so both getters read the same key.
		return getAirGunDamage (index);
	}

	public static float getAirGunDamage (int index) {
		// The default argument is evaluated before the lookup, so any index outside 0..3 throws
		// IndexOutOfRangeException even when a value is saved; for gun 2 with nothing saved this
		// returns 20.
		return PlayerPrefs.GetFloat ("AirGunDamage" + index, STATCONSTANTS.GunMinDamage [index]);
	}

	public static void setAirGunDamage (int index, float pDamage) {
		PlayerPrefs.SetFloat ("AirGunDamage" + index, pDamage);
	}

	public static int getAirGunDamageLevel (int index) {
		// Levels start at 0 and are stored apart from the stat values, so setting one never
		// changes the other.
		return PlayerPrefs.GetInt ("AirGunDamageLevel" + index, 0);
	}

	public static void setAirGunDamageLevel (int index, int pLevel) {
		PlayerPrefs.SetInt ("AirGunDamageLevel" + index, pLevel);
	}

	public static float getAirGunZoom (int index) {
		// Zoom defaults to GunMinBarrel, capacity to GunMinEngine and stability to GunMinArmor;
		// gun 3 with nothing saved gives 2, 30 and 0.8.
		return PlayerPrefs.GetFloat ("AirGunZoom" + index, STATCONSTANTS.GunMinBarrel [index]);
	}

	public static void setAirGunZoom (int index, float pZoom) {
		PlayerPrefs.SetFloat ("AirGunZoom" + index, pZoom);
	}

	public static int getAirGunZoomLevel (int index) {
		return PlayerPrefs.GetInt ("AirGunZoomLevel" + index, 0);
	}

	public static void setAirGunZoomLevel (int index, int pLevel) {
		PlayerPrefs.SetInt ("AirGunZoomLevel" + index, pLevel);
	}

	public static float getAirGunCapacity (int index) {
		return PlayerPrefs.GetFloat ("AirGunCapacity" + index, STATCONSTANTS.GunMinEngine [index]);
	}

	public static void setAirGunCapacity (int index, float pCapacity) {
		PlayerPrefs.SetFloat ("AirGunCapacity" + index, pCapacity);
	}

	public static int getAirGunCapacityLevel (int index) {
		return PlayerPrefs.GetInt ("AirGunCapacityLevel" + index, 0);
	}

	public static void setAirGunCapacityLevel (int index, int pLevel) {
		PlayerPrefs.SetInt ("AirGunCapacityLevel" + index, pLevel);
	}

	public static float getAirGunStability (int index) {
		return PlayerPrefs.GetFloat ("AirGunStability" + index, STATCONSTANTS.GunMinArmor [index]);
	}

	public static void setAirGunStability (int index, float pStability) {
		PlayerPrefs.SetFloat ("AirGunStability" + index, pStability);
	}

	public static int getAirGunStabilityLevel (int index) {
		return PlayerPrefs.GetInt ("AirGunStabilityLevel" + index, 0);
	}

	public static void setAirGunStabilityLevel (int index, int pLevel) {
		PlayerPrefs.SetInt ("AirGunStabilityLevel" + index, pLevel);
	}
}
