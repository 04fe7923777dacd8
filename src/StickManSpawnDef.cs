/*
 * Stores a level's configuration for the stick-man scenes, all set in the inspector. It covers
 * which scene and music to use, and where the player, friends, civilians, kids and hurdles start.
 * It lists which pickups, hazards, cameras and doors exist. It also holds rule flags such as
 * escape, failing on detection, lift use and kill targets. It has no behaviour; other scripts read
 * its fields.
 */
using UnityEngine;

public class StickManSpawnDef : MonoBehaviour
{
    public int LevelPoint =10;
    /// <summary>
    /// Defaults to the EvilTeacherEscape scene.
    /// </summary>
    public SceneSpawnManager.SceneNames SceneName = SceneSpawnManager.SceneNames.EvilTeacherEscape;
    public LightsSpawner[] Lights;
    public Texture playerStartTexture;
    /// <summary>
    /// The inspector limits BGMusicID to 0 through 9.
    /// </summary>
    [Range(0,9)]
    public int BGMusicID;
    public GameObject[] FireStuff;
    public int[] Floors;
    public GameObject[] Doors;
    public bool LevelFailOnPlayerDetection;
    public int InitialCamType;
    public Transform playerPosition;
    public GameObject TutorialColliderObj;
    public Transform friendPosition, wifePosition ;
    public LevelPositionData[] positions;
    public CivilianData[] civilians;
    public hurdlesData[] hurdle_positions;
    public kids_data[] kids_positions;
    public string levelDescription;
    public string Target_Tag;
    public bool isEscapeLevel;
    public bool EscapeAfterKillAll;
    public Transform EscapeCheckPint;
    public Transform SafeArea;
    public float runThreshold;
    public Constants.CAMERA_ANGLE CameraAngle;
    public HintDesc[] PopUpDes;
    public Transform HammerPos;
	public Transform WrenchPos;
	public Transform Bat;
    public Transform GameCompleteObject;
    public Transform Key;
    public Transform Cash;
    public Transform firstAid;
    public Transform foodItem;
    public Transform gun;
    public Transform[] WrongKey;

    public Transform Lever;
    public Transform TelePort;
    public int finalDestRoomNo;
    /// <summary>
    /// Range limits only inspector edits to 0–1 and does not clamp a value assigned in code.
    /// </summary>
    [Range(0f, 1f)]
    public float DayNightSlider = 12f;
    public bool randomBGSound = true;
    public Transform[] CameraPositions;
    public Transform PlayerCamPos;
    public Transform ComputerRoomPos;
    public Transform[] SniperPositions;

    public GameObject[] FencePositions;
    public GameObject[] LaserPositions;
    public GameObject[] SpiderWebPositions;

    public Transform[] SearchLightPositions;

    public Transform[] InvisibleLaserPositions;

    public TextMesh[] TextOnWall;

    public string password;

    public bool GuardKeyLevel;
    public bool ElectricFenceLevel;
    public Transform CardPosition;

    public Transform GasCylinder;
    public Transform DiamondPosition;
    public int RewardType = 0;
    public Transform TimeBomb;
    public Transform KnifePos;
    public Transform SecondCameraPos;

    public bool level_complete_all_enemies_killed = false;

    public bool isInSnow;
    public bool isSnowFall;

    /// <summary>
    /// Both lift fields use the LiftFloors.Floors enum; allowLiftInThisLevel is a separate flag.
    /// </summary>
    public LiftFloors.Floors selectLiftFloor;
    public LiftFloors.Floors currentFloor;
    public bool allowLiftInThisLevel;

    public int magicRange = 2;
	/// <summary>
	/// levelDuration defaults to 180, the same as in LevelSpawnDef.
	/// </summary>
	public int levelDuration = 180;
    public float freezeRange=20;

    /// <summary>
    /// mustKillEnemies, killEnemiesLimit, level_complete_all_enemies_killed and EscapeAfterKillAll
    /// are independent fields, and nothing here links them.
    /// </summary>
    public bool mustKillEnemies;

    public int killEnemiesLimit;
}
