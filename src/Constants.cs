/*
 * Keeps game-wide mutable state in static fields, so every script reads and writes the same values
 * without holding references, and the values outlive scene loads. Other scripts change the
 * counters directly: HealthController's death handling raises enemieskilledinSession and lowers
 * totalEnemies for an object tagged enemy, StickManSpawnManager sets totalEnemies and
 * mustKillEnemies, and superMoveFollow raises superMoveEnemyCount. The coin and cash getters pass
 * through to PreferenceManager, so they return the saved values.
 */
using System.Collections.Generic;

/// <summary>
/// Game-wide state: level numbers, tags, flags and counters shared between scenes.
/// </summary>
public static class Constants {

	public enum Bullet_Pattern { STRAIGHT, FOLLOW }

	public enum CAMERA_ANGLE { DEFAULT }

	/// <summary>
	/// A weapon offered at a discount; id is 1-based like PreferenceManager.getItemEquipped.
	/// </summary>
	public class WeaponInfo {
		public int id;
	}

	// Tags
	public const string TANK3D_TAG_PLAYER = "Player";
	/// <summary>
	/// CompareTag and tag.Equals compare these case-sensitively, so each must match its Unity tag
	/// exactly; enemy is lowercase while Player is capitalised.
	/// </summary>
	public const string TANK3D_TAG_ENEMY = "enemy";
	public const string TANK3D_TAG_CIVILIAN = "civilian";
	public const string TANK3D_TAG_FAMILY = "family";
	public const string pandaTag = "panda";

	// Levels (1-based); the level select sets Selected_Level.
	public static int Selected_Level = 1;
	public static int fightTutorialLevel = 2;
	public static int superMoveTutorial = 5;
	public static int MagicMoveTutoral = 8;
	public static int pandaLevel = 9;
	public static int familyBarBQ = 10;
	public static int playerPhonePoseLevel = 11;
	public static int batLevel = 12;
	public static int bankLevel = 13;
	public static int KeyTutorialLevel = 14;
	public static int ladderTutorialLevel = 15;
	public static int pipeTutorialLevel = 16;

	// Mission flow
	public static bool BeginPressed;
	public static bool isGameOver;
	public static bool isLevelComplete;
	public static bool isContinuePressed;
	public static bool showTruck;
	public static bool miniMapReady;

	// Player controls and state
	public static bool enableControls = true;
	/// <summary>
	/// enableControls and AttackEnabled start true; every other bool here starts false and every
	/// int 0 until some script sets it.
	/// </summary>
	public static bool AttackEnabled = true;
	public static bool isGunStraight;
	public static bool playerHasGun;
	public static bool is_playerFiring;
	public static bool isInfiringState;
	public static bool isTimerShown;
	public static bool isHangingWithObject;
	public static bool isladder;
	public static bool isPipeClimb;
	public static bool isClimbingDown;
	public static bool isBlackScreenTutorial1;
	public static bool inTruck;
	public static bool isPlayerSittingOnChair;
	public static bool canStandUp;
	public static bool isPlayerDizzy;
	public static bool isSuperPressedBtn;
	public static bool PullButtonPressed;
	public static bool PushButtonPressed;
	public static bool InDoorCollider;
	public static int FileCutRemains;
	public static bool firsttimedoorunlocked;
	public static bool isTourchUsing;
	public static bool isUsingOtherComponent;
	public static bool family_die;
	public static bool enemySound;
	public static bool gunEquiped;
	public static bool isMagicStaffEquiped;
	public static bool isPandaAlive;
	public static int sneakMode;
	public static int currentSelectedGunAttack;

	// Enemies and tutorials
	public static bool mustKillEnemies;
	/// <summary>
	/// Lowered once per enemy death, because death handling runs only while isDead is still false.
	/// </summary>
	public static int totalEnemies;
	public static int tutorialIncremental;
	public static int superMoveEnemyCount;
	public static int enemieskilledinSession;
	public static int HINT_COUNT;
	public static int magicMoveCount;
	public static int gunFireTutorial;
	public static int gunFireRotateTutorial;
	public static int pickGun;

	// Weapon offers
	public static bool retryWithPromoTank;
	/// <summary>
	/// Null until some code assigns it, so readers must check before using id.
	/// </summary>
	public static WeaponInfo discountedWeaponInfo;

	// Store
	public static string IAPEventFlowString = "";
	/// <summary>
	/// Starts empty; reading an unset product id through the indexer throws KeyNotFoundException,
	/// while TryGetValue does not.
	/// </summary>
	public static Dictionary<string, string> InApp_PriceList = new Dictionary<string, string> ();
	public static bool CashSelected;
	public static bool episode3;
	public static bool episode4;
	public static bool isInappPurchased;

	/// <summary>
	/// Gold balance, read from the same store PreferenceManager writes.
	/// </summary>
	public static int getPlayerCoins () {
		return PreferenceManager.getPlayerCoins ();
	}

	/// <summary>
	/// Gem balance, read from the same store PreferenceManager writes.
	/// </summary>
	public static int getPlayerCash () {
		return PreferenceManager.getPlayerCash ();
	}
}
