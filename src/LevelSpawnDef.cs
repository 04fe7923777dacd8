/*
 * Holds per-level setup data edited in the inspector: spawn points for the player and companions,
 * objective markers, level-type flags, and props such as doors, keys, bombs, gas cylinders, laser
 * fences and CCTV cameras. It has no behaviour of its own.
 */
using UnityEngine;

public class LevelSpawnDef : MonoBehaviour
{
    /// <summary>
    /// Start points for the player and two companions, stored as scene transforms.
    /// </summary>
    public Transform playerPosition, wifePosition, GirlFriendPosition;
    public LevelPositionData[] positions;
    public string levelDescription;
    public string Target_Tag;
    public bool isEscapeLevel;
    public Transform EscapeCheckPint;
    public Transform SafeArea;
    public bool initaL_check_point;
    public float runThreshold;
    public Transform initaL_check_pos;
    public Transform lockedDoor;
    public bool MovingPartnerLevel;
    public bool isGrenadeLevel;
    public bool thirdCheckPoint;
    public bool isGasCylinderLevel;
    public bool ComputerRoomLevel;
    public Transform[] CCTVCameraPos;
    public Transform ComputerRoomPos;
    public bool WeaponLevel;
    public bool CCTVFirstLevel;
    public bool FirstLaserLevel;
    public Constants.CAMERA_ANGLE CameraAngle;
    public Transform[] LaserFencePos;
    /// <summary>
    /// Hint popups shown in the level, each described by a HintDesc entry.
    /// </summary>
    public HintDesc[] PopUpDes;
    public Transform CardPosition;
    public Transform[] LockedDoors;
    public Transform[] Keys;
    public Transform[] TimeBombs;
    public Transform[] BlockedDoors;
    public Transform[] Gas_Cylinders;
    public Transform[] GuardDoors;
    /// <summary>
    /// Wall text meshes kept next to the level's password string.
    /// </summary>
    public TextMesh[] TextOnWall;
    public string password;
    public Transform TelePort;
    public int levelDuration = 180;

}
