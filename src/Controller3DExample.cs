/*
 * Drives a player character from two on-screen sticks and a set of button and animation-event
 * entry points. Each frame, Update reads the movement and firing axes from CnInputManager. It
 * decides whether the player is firing one of several weapons, and it picks ground, ladder or pipe
 * movement from flags in the static Constants class. That input is turned into animator parameters
 * and a facing rotation. Facing goes through CommonMovementMethod, which makes the stick vector
 * camera-relative and restarts RotateCoroutine through FaceDirection. The other public methods set
 * animator triggers, toggle props and undo themselves through Invoke or coroutines after fixed
 * delays. State is shared mainly through Constants statics and the JamJoystick, isAttacking and
 * isDead fields that Update checks.
 */
using UnityEngine;
using System.Collections;
using CnControls;
using SWS;
using System;

/// <summary>
/// Methods fetch AttackAnimationEventReciever, CharacterController, NavMeshAgent, CapsuleCollider
/// and Rigidbody with GetComponent on this GameObject, so those components must sit beside this
/// one.
/// </summary>
public class Controller3DExample : MonoBehaviour
{

    public AudioSource freezeSound;
    public UnityStandardAssets.ImageEffects.BloomAndFlares camBloom;
    public GameObject freezeMagic;

    public SwitchFiring switchFiring;
    public GameObject slingShotLaser;
    public CameraSwitch camSwitch;
    /// <summary>
    /// One-based: DisableGun and the firing branch of Update index switchFiring.dummyGuns with
    /// GunNum - 1, so it must be between 1 and that array's length.
    /// </summary>
    public int GunNum = 1;
    /// <summary>
    /// Radius in world units used by DelayFreeze; only enemies strictly closer than this are
    /// frozen.
    /// </summary>
    public float freezeDistance = 20f;
    /// <summary>
    /// Passed as the t of Quaternion.Lerp, which clamps t to 0..1, so the default 2 sets the
    /// rotation fully to the target each frame; values below 1 give a gradual turn.
    /// </summary>
    public float ROTATE_SPEED = 2.0f;
    // public, serialized fields
    public float movementSpeed = 5.0f;
    public float runThreshold = 0.4f;
    public GameObject cellDoor;
    public GameObject basketInScene;
    public GameObject basketInHand;
    public AudioSource freezeOund;
    public GameObject magicWand;
    public GameObject magicParticle;
    public Transform magicParticlePos;

    public GameObject cash;
    public GameObject robberyLeftHand;
    public GameObject robberyRightHand;
    public GameObject Timer;
    public HudScript HUD;

    /// <summary>
    /// Refilled by CivilianHandsUp on every call.
    /// </summary>
    private EnemiesType[] enemiesType;

    public GameObject paintDrum;
    public GameObject paintStick;

    public HealthController HC;

    public ButtonController buttonController;

    public GameObject Torch;
    public GameObject bat;

    /// <summary>
    /// Set by Update from the firing stick and read by RotateCoroutine to choose which yaw offset
    /// to add.
    /// </summary>
    private bool is_slingShot;
    private bool is_firing;
    public TrySelection tray;
    public AudioSource footsteps;
    public GameObject HandAnim;
    public GameObject SuperMoveButton;
    public GameObject KickButton;
    public GameObject PunchButton;
    public CNJoystick playerjoystick;
    private CharacterController _characterController;
    private Transform _mainCameraTransform;
    private Transform _transformCache;
    private Transform _playerTransform;
    public Animator playerAnim;
    public Transform characterControllerCenterSource;
    public Vector3 centerFixOffset;

    public AudioSource superMoveSound;
    public bool playerHasGun;
    public GameObject laser;
    public AudioSource firingSound;
    public GameObject gun;
    public GameObject slingShot;
    public GameObject fireGun;
    public GameObject waterGun;
    /// <summary>
    /// Degrees added to the target yaw in RotateCoroutine: Rotation_offset while firing a gun,
    /// SlingShot_OffSet while aiming the slingshot, joyStickOffset otherwise. In sneak mode
    /// joyStickOffset always applies.
    /// </summary>
    public float SlingShot_OffSet;
    public float Rotation_offset;
    public float joyStickOffset;
    public bool ifSneakMode;
    public GameObject littlePanda;
    public GameObject spearButton;
    private float lastX;
    private float lastY;
    private float x_axis;
    private float y_axis;
    private float x_prev;
    private float y_prev;
    /// <summary>
    /// When true, Update keeps small movement input instead of zeroing it in its dead-zone check.
    /// </summary>
    private bool lerp_stop;
    /// <summary>
    /// Smoothed value * 6 fed to the Translate or walkInTruck animator float; capped at 5.9 on foot
    /// only.
    /// </summary>
    private float prev_Value;
    /// <summary>
    /// Set once firing begins, so fireController.Delay runs on the first frame of each firing burst
    /// only; cleared when the firing stick falls back into its dead zone.
    /// </summary>
    private bool isLock;
    public bool hasFireThrower;
    public bool hasWaterGun;
    public bool hasSlingShot;
    private bool isThrowingFire;
    public SlingShotController slingShotController;
    public FireController fireController;
    public Firethrow fireThrower;
    public Firethrow waterThrower;
    public SimpleJoystick playerMovementJoyStick;
    /// <summary>
    /// Gates the animator writes in Update by interval % 10 == 0; at its default of 0 that test
    /// passes.
    /// </summary>
    private int interval;
    /// <summary>
    /// While true, Update returns at once, so neither movement nor firing is processed. Attack
    /// start handlers set it, the matching end handlers clear it, and each mirrors it to the
    /// Attacking animator bool.
    /// </summary>
    public bool isAttacking;
    public AudioSource DoorUnLoadSound;
    /// <summary>
    /// When true, Update zeroes the movement axes after reading them but still processes the firing
    /// stick.
    /// </summary>
    public bool JamJoystick;
    public GameObject mobile;

    /// <summary>
    /// Shows magicParticles for one second. The hide is found by name through Invoke, so renaming
    /// DisableMagicParticles silently stops it.
    /// </summary>
    public void EnableMagicParticles()
    {
        magicParticles.SetActive(true);
        Invoke("DisableMagicParticles", 1f);
    }

    public void DisableMagicParticles()
    {
        magicParticles.SetActive(false);
    }

    /// <summary>
    /// Reparenting with worldPositionStays true keeps the basket at its current world pose while it
    /// begins to follow the hand.
    /// </summary>
    public void BasketPick()

    {
        basketInScene.transform.parent = null;
        basketInScene.transform.SetParent(basketInHand.transform, true);

    }

    /// <summary>
    /// Hides the wand and its sound object shown by FreezeEnemies, and reopens the shared
    /// Constants.enableControls gate that Update reads when it decides whether firing input counts.
    /// </summary>
    public void DisableStaffObject()
    {
        freezeOund.gameObject.SetActive(false);
        magicWand.gameObject.SetActive(false);
        Constants.enableControls = true;
    }

    /// <summary>
    /// Plays freezeSound and turns camera bloom on; the name-based Invoke turns it off ten seconds
    /// later.
    /// </summary>
    public void EnableBloom()
    {
        freezeSound.Play();
        camBloom.enabled = true;

        Invoke("DisableBloom", 10f);

    }

    public void DisableBloom()
    {
        camBloom.enabled = false;

    }

    /// <summary>
    /// Starts the freeze sequence. DelayFreeze freezes nearby enemies 2 s after the call, and
    /// EnableBloom runs 2 s after that and keeps bloom on for 10 s, so the bloom ends about 14 s
    /// after this call.
    /// </summary>
    public void FreezeEnemies()
    {
        magicWand.gameObject.SetActive(true);
        freezeOund.gameObject.SetActive(true);

        playerAnim.SetTrigger("freezeEnemy");
        freezeMagic.SetActive(true);

        Invoke("DelayFreeze", 2f);

        if (Constants.Selected_Level == Constants.MagicMoveTutoral)
        {
            Constants.isSuperPressedBtn = true;
        }
    }

    void MagicPartilce()
    {
        freezeOund.Play();
    }

    /// <summary>
    /// Counts the use in Constants.magicMoveCount, then freezes each object with the enemy tag
    /// whose distance is below freezeDistance. With the default of 20, an enemy 19.9 units away
    /// freezes and one at 20 does not. Each tagged object needs an AIController, or the call is
    /// made on null.
    /// </summary>
    void DelayFreeze()
    {

        Constants.magicMoveCount++;
        GameObject[] Enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);

        for (int i = 0; i < Enemies.Length; i++)
        {
            if (Vector3.Distance(Enemies[i].transform.position, transform.position) < freezeDistance)
            {
                Enemies[i].GetComponent<AIController>().freeze();
            }
        }
        Invoke("EnableBloom", 2f);


    }
    /// <summary>
    /// Caps the frame rate at 60, resets the hint count and points the attack event receiver at
    /// weapons[0], so weapons must have at least one element before Awake runs.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60;
        Constants.HINT_COUNT = 0;

        int attack = PreferenceManager.getItemEquipped() - 1;
        if (Constants.retryWithPromoTank && Constants.discountedWeaponInfo != null)
        {
            attack = (int)Constants.discountedWeaponInfo.id - 1;
        }

        GetComponent<AttackAnimationEventReciever>().weapon = weapons[0];

    }

    public void CivilianHandsUpEvent()
    {

    }

    /// <summary>
    /// The chosen weapon is flagged as the player's and shown; weapons activated earlier are not
    /// hidden here.
    /// </summary>
    public void UpdateWeapon(int attack)
    {
        // attack is a zero-based index into weapons and must be below weapons.Length.
        GetComponent<AttackAnimationEventReciever>().weapon = weapons[attack];
        GetComponent<AttackAnimationEventReciever>().weapon.SetIsPlayer(true);
        weapons[attack].gameObject.SetActive(true);
    }



    public void FiringJoyStickControl()
    {

    }

    /// <summary>
    /// Restores the NavMeshAgent and collider; OnClimb and climbforward also switch the agent off
    /// and on.
    /// </summary>
    public void TurnOnPlayerProperties()
    {
        GetComponent<NavMeshAgent>().enabled = true;
        GetComponent<CapsuleCollider>().enabled = true;
    }

    public void DoRobbery()
    {
        playerAnim.SetTrigger("robbery");
    }

    // Use this for initialization
    private void Start()
    {

        // Levels up to 3 hide the firing joystick and the gun, and levels from 4 show the
        // joystick. For integer levels exactly one of the two tests is true.
        if ( Constants.Selected_Level <= 3 )
        {
            firingJoystick.gameObject.SetActive(false);
            if ( gun != null )
            {
                gun.SetActive(false);

            }
        }

        if ( Constants.Selected_Level >= 4 )
        {
            firingJoystick.gameObject.SetActive(true);
        }

        // An object tagged PullPushSound with an AudioSource must exist, or GetComponent is called
        // on null.
        pull_sink = GameObject.FindGameObjectWithTag("PullPushSound").GetComponent<AudioSource>();

        _characterController = GetComponent<CharacterController>();
        // CommonMovementMethod uses this cached transform every frame, so Camera.main must resolve
        // to a camera tagged MainCamera when Start runs.
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _transformCache = GetComponent<Transform>();
        _playerTransform = this.transform;
    }

    /// <summary>
    /// EnableControls and DisableControls change the shared firing gate and the local movement jam
    /// together. throwBasketFn and DoorUnlocked call EnableControls after a delay.
    /// </summary>
    public void EnableControls()
    {
        Constants.enableControls = true;
        JamJoystick = false;
    }

    public void DisableControls()
    {
        Constants.enableControls = false;
        JamJoystick = true;
    }

    /// <summary>
    /// Returns control two seconds later through a name-based Invoke.
    /// </summary>
    public void throwBasketFn()
    {
        Invoke("EnableControls", 2f);
    }

    /// <summary>
    /// Without a slingshot this only shows the gun. With one, it shows the slingshot and its aim
    /// laser and plays the ready animation. The two tests check opposite values of hasSlingShot, so
    /// exactly one body runs.
    /// </summary>
    public void EnableGun()
    {
        if ( !hasSlingShot )
        {

            gun.SetActive(true);

        }

        if ( hasSlingShot )
        {

            // Enable Slingshot

            slingShot.SetActive(true);

            playerAnim.SetTrigger("readySlingShot");
            slingShotLaser.SetActive(true);

        }

    }

    /// <summary>
    /// Shows the dummy copy at GunNum - 1 and hides the held gun, fire gun and water gun. With a
    /// slingshot it also plays the throw animation, hides the aim laser and launches the rock at
    /// once through slingShotController.
    /// </summary>
    public void DisableGun()
    {
        switchFiring.dummyGuns[GunNum - 1].SetActive(true);

        gun.SetActive(false);
        fireGun.SetActive(false);

        waterGun.SetActive(false);

        if ( hasSlingShot )
        {

            slingShot.SetActive(true);

            playerAnim.SetTrigger("throwSlingShot");

            slingShotLaser.SetActive(false);

            ThrowSlingShotRock();

        }
    }

    public void ThrowSlingShotRock()
    {
        slingShotController.fireSlingShot();
    }

    /// <summary>
    /// Order each frame: stop while attacking or dead, read both sticks, reset gun props when the
    /// firing stick rests, jam movement if asked, decide firing with a 0.2 dead zone, zero small
    /// movement input, then rotate and drive the animator for ground, ladder or pipe. Firing is
    /// decided before movement because the Constants.playerHasGun value set there chooses whether
    /// the player faces the firing direction or the movement direction.
    /// </summary>
    void Update()
    {

        if ( isAttacking || isDead )
        {

            return;
        }

        x_axis = CnInputManager.GetAxis("Horizontal");
        y_axis = CnInputManager.GetAxis("Vertical");

        float firingX = CnInputManager.GetAxis("FiringX");
        float firingY = CnInputManager.GetAxis("FiringY");

        // This test is for exactly zero, not the 0.2 dead zone used below, so a slight push of the
        // firing stick leaves the gun models as they are without firing.
        if ( firingX != 0 || firingY != 0 )
        {

        }
        else
        {
            // Which models are hidden depends on the equipped weapon; with a slingshot none are
            // hidden here.
            if ( hasFireThrower )
            {
                if ( gun != null )
                {

                    gun.SetActive(false);
                }
            }
            else if ( hasWaterGun )
            {
                if ( gun != null )
                {

                    gun.SetActive(false);
                    fireGun.SetActive(false);
                }
            }
            else if ( !hasSlingShot )
            {
                if ( gun != null )
                {

                    gun.SetActive(false);
                }
            }

            Constants.isGunStraight = false;

            if ( firingSound != null )
                firingSound.mute = true;

            playerAnim.SetBool("fire", false);

            playerAnim.SetBool("slingShot", false);

            if ( SpawnPanda.enableLittlePanda )
                littlePanda.SetActive(true);
        }

        // Follow is switched on every frame and switched off below on ground frames whose movement
        // magnitude is at or below runThreshold, so it stays on while running, climbing or
        // hanging.
        CameraFollowObject.State = Follow.ObjecState.ENABLED;

        if ( playerHasGun )
        {
            FiringJoyStickControl();
        }

        if ( JamJoystick )
        {
            x_axis = y_axis = 0;
        }

        // Since && binds tighter than ||, this reads as both firing axes under 0.2, or controls
        // disabled; either way the player counts as not firing. Firing input of (0.1, 0.15) is
        // ignored, while (0.25, 0) fires.
        if ( Mathf.Abs(firingX) < 0.2f && Mathf.Abs(firingY) < 0.2f || !Constants.enableControls )
        {
            firingX = 0;
            firingY = 0;
            is_firing = false;

            is_slingShot = false;

            Constants.playerHasGun = false;
            Constants.is_playerFiring = false;

            isLock = false;

            if ( isThrowingFire )
            {
                isThrowingFire = false;

            }

            // From the bat level on, the bat is shown while not firing and hidden while firing.
            // Constants.isInfiringState makes each swap happen once per change rather than every
            // frame.
            if ( Constants.Selected_Level >= Constants.batLevel )
            {
                if ( Constants.isInfiringState )
                {

                    Constants.isInfiringState = false;

                    bat.SetActive(true);

                }

            }

        }

        else
        {


            // Equipping runs on a firing frame only while the fire bool is false. The slingshot
            // branch sets the slingShot bool instead, so with a slingshot this block runs again on
            // every firing frame.
            if ( !playerAnim.GetBool("fire") )
            {
                if ( hasFireThrower )
                {
                    fireGun.SetActive(true);
                    playerAnim.SetBool("fire", true);

                }
                else if ( hasWaterGun )
                {

                    fireGun.SetActive(false);
                    waterGun.SetActive(true);
                    playerAnim.SetBool("fire", true);
                }
                else if ( hasSlingShot )
                {

                    slingShot.SetActive(true);

                    playerAnim.SetBool("slingShot", true);


                }
                else
                {

                    gun.SetActive(true);
                    playerAnim.SetBool("fire", true);
                }

                littlePanda.SetActive(false);

                // The bank level timer starts on the first firing only, guarded by
                // Constants.isTimerShown.
                if ( Constants.Selected_Level == Constants.bankLevel && !Constants.isTimerShown )
                {
                    Constants.isTimerShown = true;
                    ShowTimer();
                }

                CivilianHandsUp();

            }

            if ( Constants.Selected_Level >= Constants.batLevel )
            {

                if ( !Constants.isInfiringState )
                {

                    Constants.isInfiringState = true;

                    bat.SetActive(false);

                }

            }

            Constants.is_playerFiring = true;

            // fireController.Delay runs once per firing burst for every weapon but the
            // flamethrower; isLock is cleared when firing stops.
            if ( !isLock )
            {
                if ( !hasFireThrower )
                {
                    isLock = true;
                    fireController.Delay();
                }
            }

            if ( hasFireThrower )
            {

                fireThrower.throwFire();

            }
            else if ( hasWaterGun )
            {
                waterThrower.throwFire();
            }
            else if ( hasSlingShot )
            {

                is_slingShot = true;
                // Hides the dummy at GunNum - 1, which DisableGun shows again.
                switchFiring.dummyGuns[GunNum - 1].SetActive(false);

            }
            else
            {

                is_firing = true;
                switchFiring.dummyGuns[GunNum - 1].SetActive(false);
                // fireBullets is called on every firing frame, so any rate limit must come from
                // FireController.
                fireController.fireBullets();
            }



            Constants.playerHasGun = true;

            if ( Constants.Selected_Level == 6 )
            {

                Constants.gunFireRotateTutorial = 1;
            }
        }

        // Both axes must be under 0.2 for the input to be zeroed. An input of (0.1, 0.3) keeps
        // both values, and the zeroing is skipped while lerp_stop is set.
        if ( Mathf.Abs(x_axis) < 0.2f && Mathf.Abs(y_axis) < 0.2f && !lerp_stop )
        {

            x_axis = 0;
            y_axis = 0;

        }
        else
        {

            x_prev = x_axis;

            y_prev = y_axis;

        }

        // Both vectors map stick Y to world Z on the ground plane; CommonMovementMethod later
        // makes them camera-relative.
        Vector3 dir = new Vector3(firingX, 0, firingY);
        Vector3 inputMovement = new Vector3(x_axis, 0, y_axis);

        // Ground movement runs unless the player is hanging on something; only then do the ladder
        // and pipe branches get a chance.
        if ( !Constants.isHangingWithObject )
        {

            // Facing follows the movement stick normally, but follows the firing stick while
            // firing, so aiming can point away from the movement direction.
            if ( !Constants.playerHasGun )
            {

                CommonMovementMethod(inputMovement);
            }
            else
            {
                if ( Constants.gunFireTutorial != 2 )
                    Constants.gunFireTutorial = 2;

                CommonMovementMethod(dir);
            }

            if ( Constants.isBlackScreenTutorial1 && x_axis != 0 && y_axis != 0 )
            {
                Constants.isBlackScreenTutorial1 = false;
            }

            // State 1 (run) needs a magnitude above runThreshold. The default of 0.4 is where the
            // Translate blend below stops cutting to 0, so a full push of 1 in any direction runs.
            if ( inputMovement.magnitude > runThreshold )
            {

                playerAnim.SetInteger("State", 1); //For Run
            }
            else
            {
                footsteps.Stop();
                playerAnim.SetInteger("State", 0); //For Stop
                CameraFollowObject.State = Follow.ObjecState.DISABLED;
            }

            if ( interval % 10 == 0 )
            {
                float value;

                if ( Mathf.Abs(inputMovement.z) > Mathf.Abs(inputMovement.x) )
                {
                    value = Mathf.Abs(inputMovement.z);
                }
                else
                {
                    value = Mathf.Abs(inputMovement.x);
                }

                // The stick magnitude drives the blend: values between 0 and 0.4 count as 0, then
                // prev_Value moves toward value * 6 by lerpFactor. With lerpFactor 1, a full push
                // (0, 1) gives 6, capped to 5.9 on foot, and (0.3, 0.3) has magnitude 0.42 and
                // gives about 2.5.
                value = Mathf.Sqrt(inputMovement.z * inputMovement.z + inputMovement.x * inputMovement.x);
                if ( value > 0 && value < 0.4f )
                    value = 0;
                prev_Value = Mathf.Lerp(prev_Value, value * 6, lerpFactor);


                if ( !Constants.inTruck )
                {
                    if ( prev_Value > 5.9f )
                    {
                        prev_Value = 5.9f;
                    }

                    // Reaching a Translate of 4 (stick magnitude about 0.67 with lerpFactor 1)
                    // while seated and allowed to stand starts the stand-up. Movement is jammed,
                    // prev_Value is reset, and PlayerStandUp releases the jam 1.5 s later.
                    if ( prev_Value >= 4f && Constants.isPlayerSittingOnChair && Constants.canStandUp )
                    {
                        JamJoystick = true;
                        StartCoroutine(PlayerStandUp());

                        prev_Value = 0f;
                    }

                    // While dizzy, the Translate float keeps its last value.
                    if ( !Constants.isPlayerDizzy )
                        playerAnim.SetFloat("Translate", prev_Value);
                }
                else
                {
                    // In the truck the value is not capped and goes to walkInTruck instead.
                    playerAnim.SetFloat("walkInTruck", prev_Value);
                }
            }

        }
        else if (
                 Constants.isladder)
        {
            if ( interval % 10 == 0 )
            {
                // Upward input from 0 to under 0.2 counts as idle and freezes everything except
                // vertical position. Any other input, including any downward value, frees all but
                // rotation.
                float axisValue = y_axis;
                if ( axisValue >= 0 && axisValue < 0.2f )
                {
                    axisValue = 0;
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll | RigidbodyConstraints.FreezeRotationY;
                    gameObject.GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionY;
                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                }

                // In the ladder tutorial downward input is dropped, so only climbing up works; the
                // float sent is axis * 6, for example 6 at full up.
                if ( Constants.Selected_Level == Constants.ladderTutorialLevel && axisValue < 0 )
                {
                    axisValue = 0;
                }
                playerAnim.SetFloat("MoveWithLadder", axisValue * 6);
            }

        }
        else if ( Constants.isPipeClimb )
        {


            if ( interval % 10 == 0 )
            {

                float axisPipe = y_axis;

                // Idle input leaves the body free to fall except in rotation while climbing down,
                // and freezes it completely otherwise; real input frees all but rotation.
                if ( axisPipe >= 0 && axisPipe < 0.2f )
                {
                    axisPipe = 0;
                    if ( Constants.isClimbingDown )
                    {
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

                    }
                    else
                    {
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                    }

                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

                }


                if ( Constants.Selected_Level == Constants.pipeTutorialLevel && axisPipe < 0 )
                {

                    axisPipe = 0;

                }

                // In the level 2 climb tutorial, step 1 lets only upward input through, and step 2
                // lets only downward input through while tutorialScripts.isLion is false. Any
                // other case freezes the body and sends 0. Zero input passes both steps.
                if ( Constants.Selected_Level == 2 && PreferenceManager.getClimbTutorial() == 0 )
                {


                    if ( tutorialScripts.climbStep == 1 && axisPipe >= 0 )
                    {
                        playerAnim.SetFloat("MoveWithPipes", axisPipe * 6);
                    }
                    else if ( tutorialScripts.climbStep == 2 && axisPipe <= 0 && !tutorialScripts.isLion )
                    {
                        playerAnim.SetFloat("MoveWithPipes", axisPipe * 6);
                    }
                    else
                    {
                        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                        playerAnim.SetFloat("MoveWithPipes", axisPipe * 0);
                    }

                }

                else
                {

                    // Breathing is audible only for strong input, where the axis is at or beyond
                    // 0.5 either way.
                    if ( axisPipe > -0.5f && axisPipe < 0.5f )
                    {

                        breathingSound.volume = 0f;

                    }
                    else
                    {

                        breathingSound.volume = 1f;

                    }
                    playerAnim.SetFloat("MoveWithPipes", axisPipe * 6);
                }

            }

        }
    }

    /// <summary>
    /// Keeps movement jammed through the 1.5 s stand-up, then clears the seated flag so the
    /// stand-up check in Update stops triggering.
    /// </summary>
    IEnumerator PlayerStandUp()
    {
        playerAnim.SetTrigger("PlayerStandUp");
        yield return new WaitForSeconds(1.5f);
        JamJoystick = false;
        Constants.isPlayerSittingOnChair = false;
    }

    /// <summary>
    /// Takes a vector whose y is stick forward and moves it to z before joining the ground rotation
    /// path.
    /// </summary>
    private void MoveWithEvent(Vector3 inputMovement)
    {
        Vector3 movement = new Vector3(inputMovement.x, 0, inputMovement.y);

        CommonMovementMethod(movement);
    }

    /// <summary>
    /// The vector is rotated by the camera, flattened to the ground plane and normalized. With the
    /// camera yawed 90 degrees, a forward push (0, 0, 1) becomes world (1, 0, 0). Zero input
    /// normalizes to zero, which RotateCoroutine ignores.
    /// </summary>
    private void CommonMovementMethod(Vector3 movement)
    {

        movement = _mainCameraTransform.TransformDirection(movement);
        movement.y = 0;

        movement.Normalize();

        FaceDirection(movement);

    }

    /// <summary>
    /// Turns toward dir until the forward vector is close to it. dir must be unit length, as the
    /// test compares it with the unit forward vector.
    /// </summary>
    public IEnumerator FireRotation(Vector3 dir)
    {
        Quaternion lookRotation = Quaternion.LookRotation(dir);
        do
        {
            this._playerTransform.rotation = Quaternion.Lerp(this._playerTransform.rotation, lookRotation, ROTATE_SPEED);
            yield return null;
        }
        while ((dir - this._playerTransform.forward).sqrMagnitude > 0.2);
    }
    /// <summary>
    /// Starting and stopping by name lets each call cancel the turn still running instead of
    /// stacking turns; both strings must match the method name.
    /// </summary>
    public void FaceDirection(Vector3 direction)
    {

        StopCoroutine("RotateCoroutine");
        StartCoroutine("RotateCoroutine", direction);

    }

    /// <summary>
    /// Zero input exits at once and keeps the current rotation. The loop ends when forward is
    /// within about 26 degrees of direction: |direction - forward|² is 2 - 2cos θ, which reaches
    /// 0.2 at cos θ = 0.9. A yaw offset larger than that keeps the test failing, so the coroutine
    /// runs until FaceDirection replaces it.
    /// </summary>
    IEnumerator RotateCoroutine(Vector3 direction)
    {
        if ( direction == Vector3.zero )
            yield break;

        Quaternion lookRotation = Quaternion.LookRotation(direction);

        do
        {
            // The offset is added to the look direction afresh each frame, so it does not add up.
            lookRotation = Quaternion.LookRotation(direction);

            if ( !ifSneakMode && is_firing )
            {
                lookRotation.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y + Rotation_offset, lookRotation.eulerAngles.z);
            }
            else if ( !ifSneakMode && is_slingShot )
            {
                lookRotation.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y + SlingShot_OffSet, lookRotation.eulerAngles.z);
            }
            else
            {
                lookRotation.eulerAngles = new Vector3(lookRotation.eulerAngles.x, lookRotation.eulerAngles.y + joyStickOffset, lookRotation.eulerAngles.z);
            }


            this._playerTransform.rotation = Quaternion.Lerp(this._playerTransform.rotation, lookRotation, ROTATE_SPEED);
            yield return null;
        }
        while ((direction - this._playerTransform.forward).sqrMagnitude > 0.2);
    }

    // Animations Events Called In Animation Clip
    public GameObject magicParticles;

    /// <summary>
    /// Animation event for the super move: uses hand slot 3 as the weapon, marks the attack, and
    /// disables the combo, punch and super buttons and the movement stick. EnableButtons, invoked
    /// by name 1 s later, ends the attack and restores combo, punch and stick. The super button
    /// returns only through EnableSuperMove about 10 s later.
    /// </summary>
    public void OnSuperMoveStart()
    {
        int attack = 3;

        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(attack);
        gameObject.GetComponent<AttackAnimationEventReciever>().weapon = gameObject.GetComponent<AttackAnimationEventReciever>().playerHandComponents[attack].GetComponent<WeaponCollisionCheck>();
        // A GameObject named Tutorial carrying tutorialScripts must exist, or Find returns null
        // here.
        GameObject.Find("Tutorial").GetComponent<tutorialScripts>().blackScreen.SetActive(false);
        isAttacking = true;
        UpdateAttackStateMachine();
        playerAnim.SetInteger("AttackType", attack);    //Each is a number

        Invoke("EnableButtons", 1f);


        if ( ComboButton.activeSelf )
        {
            ComboButton.GetComponentInChildren<BoxCollider>().enabled = false;
        }

        if ( PunchButton.activeSelf )
        {

            PunchButton.GetComponentInChildren<BoxCollider>().enabled = false;

        }

        SuperMoveButton.GetComponentInChildren<BoxCollider>().enabled = false;

        StartCoroutine(EnableSuperMove());


        playerjoystick.enabled = false;

        HandAnim.SetActive(false);

        superMoveSound.Play();
    }

    /// <summary>
    /// Re-enables only buttons whose objects are active; OnSuperMoveEnd has already enabled the
    /// stick regardless.
    /// </summary>
    public void EnableButtons()
    {
        OnSuperMoveEnd();
        if ( ComboButton.activeSelf )
        {
            ComboButton.GetComponentInChildren<BoxCollider>().enabled = true;
        }

        if ( PunchButton.activeSelf )
        {

            PunchButton.GetComponentInChildren<BoxCollider>().enabled = true;

        }

        if ( playerjoystick.gameObject.activeSelf )
        {
            playerjoystick.enabled = true;
        }

    }

    public void OnSuperMoveEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
        playerAnim.SetFloat("AttackVal", 0);
        playerjoystick.enabled = true;

        gameObject.GetComponent<Controller3DExample>().enabled = true;

    }

    // Functions To Call When Animations Are On

    public void OnSinkPullStart()
    {
        OnPullEnd();
    }

    public bool isDead;
    public Transform ClimbDownPoint;

    public AudioSource breathingSound;

    /// <summary>
    /// The pull flag stays set for 1 s until OnSinkPullStart, invoked by name, calls OnPullEnd. The
    /// sink sound plays only while is_sink_in_hand is true.
    /// </summary>
    public void OnPull()
    {
        playerAnim.SetTrigger("Pull");
        Constants.PullButtonPressed = true;
        if ( is_sink_in_hand )
            pull_sink.Play();
        Invoke("OnSinkPullStart", 1f);

    }

    /// <summary>
    /// The push flag stays set for 2 s until OnPushEnd runs by name.
    /// </summary>
    public void OnPush()
    {
        playerAnim.SetTrigger("Push");
        Constants.PushButtonPressed = true;
        Invoke("OnPushEnd", 2f);

    }

    public void OnPushEnd()
    {
        Constants.PushButtonPressed = false;
    }

    public void OnPullEnd()
    {
        Constants.PullButtonPressed = false;
    }

    /// <summary>
    /// The agent and stick are off while LeanTween raises the player 0.5 units over 3 s.
    /// climbforward waits those 3 s, turns to ClimbDownPoint's yaw over 0.5 s, then starts a 1 s
    /// move there and turns the agent and stick back on as the move starts, not when it ends.
    /// </summary>
    public void OnClimb()
    {
        gameObject.GetComponent<NavMeshAgent>().enabled = false;
        playerjoystick.enabled = false;
        playerAnim.SetTrigger("Climb");
        LeanTween.moveLocalY(this.gameObject, this.gameObject.transform.localPosition.y + 0.5f, 3.0f);
        StartCoroutine(climbforward());
    }

    public IEnumerator climbforward()
    {
        yield return new WaitForSeconds(3.0f);// climbforward and then climb down
        LeanTween.rotateY(this.gameObject, ClimbDownPoint.rotation.eulerAngles.y, 0.5f);
        yield return new WaitForSeconds(0.5f);
        LeanTween.move(this.gameObject, ClimbDownPoint.position, 1.0f);
        gameObject.GetComponent<NavMeshAgent>().enabled = true;
        playerjoystick.enabled = true;
    }

    public void OnWrench()
    {
        playerAnim.SetTrigger("Wrench");
    }

    /// <summary>
    /// Plays the file animation only inside the door trigger while file cuts remain.
    /// </summary>
    public void OnFile()
    {

        if ( Constants.InDoorCollider && Constants.FileCutRemains > 0 )
        {
            playerAnim.SetTrigger("File");
        }
    }

    public void HitWithRod()
    {
        playerAnim.SetTrigger("Rod");
    }
    public bool is_sink_in_hand;
    public GameObject sinktohide;

    private AudioSource pull_sink;
    private AudioSource unloack_door_sound;

    public GameObject DoorToUnlock;

    public GameObject ComboButton;

    public WeaponCollisionCheck[] weapons;

    public Follow CameraFollowObject;

    public AttackAnimationEventReciever eventReceiver;
    private bool fireExtinguisher_lock;
    private bool fireExtDecreasing;
    /// <summary>
    /// Loops once a second until stopFireWithExtinguisher clears fireExtDecreasing. Each
    /// clearFireWithExtinguisher call starts another loop, and clearing the flag ends all of them
    /// at their next check.
    /// </summary>
    IEnumerator decreaseExtinguisherCapacity()
    {
        fireExtDecreasing = true;
        while ( fireExtDecreasing )
        {
            yield return new WaitForSeconds(1f);
        }
    }
    public void setFireExtinguisherCapacity()
    {
    }

    public BoxCollider temp;
    /// <summary>
    /// Enables receiver component 0 and temp; both stay on until stopFire turns them off.
    /// </summary>
    public void clearFireWithExtinguisher()
    {

        StartCoroutine(decreaseExtinguisherCapacity());
        playerAnim.SetFloat("IdelEmptyHandorNot", 0);
        int attack = 0;
        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(attack);
        playerAnim.SetBool("clearFireWithExtinguisher", true);
        temp.enabled = true;
        fireExtinguisher_lock = true;

    }
    /// <summary>
    /// Stopping is delayed 0.5 s and skipped if clearFireWithExtinguisher ran in between, because
    /// that call sets fireExtinguisher_lock back to true, so a quick release and press keeps the
    /// spray on.
    /// </summary>
    public void stopFireWithExtinguisher()
    {
        fireExtDecreasing = false;
        fireExtinguisher_lock = false;
        Invoke("stopFire", 0.5f);
       

    }
    void stopFire()
    {
        if (!fireExtinguisher_lock)
        { 
        temp.enabled = false;
        eventReceiver.disable_fire_exting_E();
        playerAnim.SetBool("clearFireWithExtinguisher", false);
        eventReceiver.disable_fire_exting_E();
        }
    }
    public void clearFireWithHose()
    {
        playerAnim.SetFloat("IdelEmptyHandorNot", 0);
        int attack = 1;
        gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(attack);
        playerAnim.SetBool("clearFireWithHose", true);
    }
    public void stopFireWithHose()
    {
        playerAnim.SetBool("clearFireWithHose", false);
        eventReceiver.disable_fire_hose_E();
    }

    public void OnJump()
    {
        playerAnim.SetTrigger("Jump");
    }

    public void HitWithHammer()
    {
        playerAnim.SetTrigger("Hammer");
    }

    /// <summary>
    /// StopHacking clears JamJoystick 5 s later; this method does not set the jam itself.
    /// </summary>
    public void StartHacking()
    {
        playerAnim.SetTrigger("enterdoorcode");
        StartCoroutine(StopHacking());
    }
    private IEnumerator StopHacking()
    {

        yield return new WaitForSeconds(5f);

        JamJoystick = false;

    }
    /// <summary>
    /// After 3 s, DoorUnlocked frees the door's rigidbody, restores controls, and swings the door
    /// open one second later.
    /// </summary>
    public void OnDoorUnlocked()
    {
        if ( DoorToUnlock != null )
        {
            StartCoroutine(DoorUnlocked(DoorToUnlock.gameObject));
            //using the same file cut animation for unlocking the door
            playerAnim.SetTrigger("File");
        }
    }

    IEnumerator DoorUnlocked(GameObject door)
    {
        yield return new WaitForSeconds(3f);
        // In the key tutorial level this also advances the shared tutorial counter.
        if ( Constants.Selected_Level == Constants.KeyTutorialLevel )
        {

            Constants.tutorialIncremental++;

        }


        DoorUnLoadSound.Play();
        door.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        unloack_door_sound = door.GetComponent<AudioSource>();
        Constants.firsttimedoorunlocked = true;
        EnableControls();
        StartCoroutine(OpenLockerDoor(DoorToUnlock));
    }

    /// <summary>
    /// Moves the door yaw toward -90 with LerpAngle each frame, stopping when the Euler yaw reads
    /// 269 to 271, since eulerAngles reports -90 as 270. At 60 fps each step covers about 1/60 of
    /// the remaining angle, about 1.5 degrees on the first frame from 0.
    /// </summary>
    IEnumerator OpenLockerDoor(GameObject door)
    {
        yield return new WaitForSeconds(1f);

        if ( lockBool == true )
        {
            // lerpCoBool is the same field RotateCamera and MoveCamBehindPlayer loop on, so
            // whichever loop clears it ends every loop waiting on it.
            while ( lerpCoBool == true )
            {
                Vector3 rot = door.transform.eulerAngles;
                rot = new Vector3(rot.x, Mathf.LerpAngle(rot.y, -90f, Time.deltaTime), rot.z);
                door.transform.eulerAngles = rot;

                if ( door.transform.eulerAngles.y >= 269f )
                {
                    if ( door.transform.eulerAngles.y <= 271f )
                    {
                        lerpCoBool = false;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
            lerpCoBool = true;
        }
        yield return null;
    }

    /// <summary>
    /// Detaches the sink, makes it solid and subject to gravity, and pushes it with 2000 along the
    /// player's forward using the default ForceMode.Force.
    /// </summary>
    public void OnSinkPullEnd()
    {
        sinktohide.GetComponent<Collider>().isTrigger = false;
        sinktohide.transform.parent = null;

        sinktohide.GetComponent<Rigidbody>().AddForce(transform.forward * 2000);
        sinktohide.GetComponent<Rigidbody>().useGravity = true;
        is_sink_in_hand = false;
    }

    public void OnAtackStart()
    {
        // An Animator must be assigned, or nothing happens.
        if ( playerAnim )
        {
            playerAnim.SetFloat("IdelEmptyHandorNot", 1);
            int attack = 2;
            gameObject.GetComponent<AttackAnimationEventReciever>().enableComponent(attack);
            isAttacking = true;
            UpdateAttackStateMachine();
            playerAnim.SetInteger("AttackType", 0);    //Each is a number
        }
    }

    private int no_of_taps;

    /// <summary>
    /// no_of_taps is reset whenever the attack is allowed, so it grows only while
    /// Constants.AttackEnabled is false; AttackType is always 5 here.
    /// </summary>
    public void OnStabAtackStart()
    {

        no_of_taps++;

        if ( Constants.AttackEnabled )
        {

            int attack = 0;

            isAttacking = true;
            UpdateAttackStateMachine();


            attack = 5; //Combo Attack 

            playerAnim.SetInteger("AttackType", attack);

            no_of_taps = 0;

        }
    }

    /// <summary>
    /// Needs a KillEnemyRange under the animator's object with an enemy in range; otherwise nothing
    /// happens and isAttacking is unchanged.
    /// </summary>
    public void OnStrangleAtackStart()
    {
        if ( playerAnim.gameObject.GetComponentInChildren<KillEnemyRange>().EnemyInKillRange != null )
        {
            isAttacking = true;
            UpdateAttackStateMachine();
            playerAnim.SetInteger("AttackType", 6);    //Strangle Attack
            
            playerAnim.gameObject.GetComponentInChildren<KillEnemyRange>().KillEnemy(KillEnemyRange.STRANGLED);
        }
    }

    public void OnKickAtackStart()
    {
        isAttacking = true;

        UpdateAttackStateMachine();


        playerAnim.SetInteger("AttackType", 1);
    }

    public void OnKickAtackEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
        playerAnim.SetFloat("AttackVal", 0);

    }

    public void OnAtackEnd()
    {

        isAttacking = false;
        UpdateAttackStateMachine();
        playerAnim.SetFloat("AttackVal", 0);

    }

    public void OnStrangleAtackEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();
        playerAnim.SetFloat("AttackVal", 0);

    }

    public void OnDownDefenseStart()
    {
        isAttacking = true;
        UpdateAttackStateMachine();
        playerAnim.SetInteger("AttackType", 2);    //Each is a number


    }

    public void OnDownDefenseEnd()
    {
        isAttacking = false;
        UpdateAttackStateMachine();

        playerAnim.SetFloat("AttackVal", 0);

    }

    /// <summary>
    /// Integer Random.Range(0, 100) returns 0 to 99, so 51 to 99 give 1 (49 in 100) and 0 to 50
    /// give 4 (51 in 100).
    /// </summary>
    public int RandomKick()
    {
        int rndKick = UnityEngine.Random.Range(0, 100);
        return rndKick > 50 ? 1 : 4;
    }

    /// <summary>
    /// The loop waits 101 times, for step 0 through 100, about 10.1 s, before restoring the super
    /// button's collider.
    /// </summary>
    IEnumerator EnableSuperMove()
    {
        int step = 0;
        while ( step <= 100 )
        {
            step++;
            yield return new WaitForSeconds(0.1f);
        }
        if ( SuperMoveButton != null )
        {
            if ( SuperMoveButton.activeSelf == true )
            {
                if ( SuperMoveButton.GetComponentInChildren<BoxCollider>() != null )
                {
                    SuperMoveButton.GetComponentInChildren<BoxCollider>().enabled = true;
                }
            }
        }

    }


    /// <summary>
    /// Every attack start and end calls this right after changing isAttacking, keeping the
    /// animator's Attacking bool in step with the field Update checks.
    /// </summary>
    private void UpdateAttackStateMachine()
    {
        playerAnim.SetBool("Attacking", isAttacking);

    }
    public void ReleaseJoystick()
    {
        JamJoystick = false;    //For tutorial only
    }

    public void StopPlayerAnim()
    {
        JamJoystick = true;
        playerAnim.SetFloat("Translate", 0f);
    }

    private bool lockBool = true;

    /// <summary>
    /// Pitches camSwitch.cam toward angle until its Euler x is within 1 degree. eulerAngles.x is
    /// reported in 0 to 360, so angle must be given in that range for the loop to end on its own.
    /// </summary>
    public IEnumerator RotateCamera(float angle)
    {
        yield return new  WaitForEndOfFrame();

        if ( lockBool == true )
        {
            while ( lerpCoBool == true )
            {
                Vector3 rot = camSwitch.cam.transform.eulerAngles;
                rot = new Vector3(Mathf.LerpAngle(rot.x, angle, Time.deltaTime), rot.y, rot.z);
                camSwitch.cam.transform.eulerAngles = rot;

                if ( camSwitch.cam.transform.eulerAngles.x >= angle - 1f )
                {
                    if ( camSwitch.cam.transform.eulerAngles.x <= angle + 1f )
                    {
                        lerpCoBool = false;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
            lerpCoBool = true;
        }
    }

    /// <summary>
    /// Switches to first-person view, jams movement and plays victory; ReLivePlayerAnim releases
    /// the jam.
    /// </summary>
    public void WinAnim()
    {
        camSwitch.SwitchTo1stPersonView();
        JamJoystick = true;
        playerAnim.SetTrigger("playerVictory");

    }

    public void ReLivePlayerAnim()
    {
        JamJoystick = false;
    }

    private int AttackID = 1;
    /// <summary>
    /// Blend weight for prev_Value in Update; 1 jumps straight to the target, and smaller values
    /// approach it over several updates.
    /// </summary>
    public float lerpFactor = 1f;
    /// <summary>
    /// Last idle variant picked by ChangeIdelAnim; starting at 9, outside 1 to 3, means the first
    /// pick is never a repeat.
    /// </summary>
    private int lastAnim = 9;
    /// <summary>
    /// Shared stop flag for the angle-lerping loops: each runs while it is true and sets it back to
    /// true after its loop.
    /// </summary>
    private bool lerpCoBool = true;
    public Vector3 gravity;
    public CNAbstractController MovementJoystick;
    public GameObject firingJoystick;

    // IDEL RANDOM ANIMATION SCRIPT
    public void ChangeIdelAnim()
    {
        // Integer Random.Range(1, 4) yields 1, 2 or 3. A repeat moves to the next value in the
        // cycle 1, 2, 3, 1, so one idle never plays twice in a row; last 3 with a roll of 3 gives
        // 1. Reset, invoked by name 0.4 s later, puts idleAnim back to 0.
        int animNo = UnityEngine.Random.Range(1, 4);

        if ( lastAnim != animNo )
        {
            lastAnim = animNo;
        }
        else
        {
            if ( animNo == 1 )
            {
                animNo++;
            }
            else if ( animNo == 2 )
            {
                animNo++;
            }
            else if ( animNo == 3 )
            {
                animNo = 1;
            }
            lastAnim = animNo;
        }
        playerAnim.SetInteger("idleAnim", animNo);
        Invoke("Reset", 0.4f);
    }

    public void Reset()
    {

        playerAnim.SetInteger("idleAnim", 0);

    }

    public void ChangeAnimDelay()
    {
        Invoke("ChangeIdelAnim", 0.6f);
    }
    /// <summary>
    /// Hides the torch only while one is in use and no other item is; setting isUsingOtherComponent
    /// makes repeat calls do nothing until enableTorchModule clears it.
    /// </summary>
    public void disableTorchModule()
    {
        if ( Constants.isTourchUsing && !Constants.isUsingOtherComponent )
        {
            Torch.SetActive(false);
            Constants.isUsingOtherComponent = true;
            playerAnim.SetBool("isHoldingTourch", false);

        }


    }

    public void enableTorchModule()
    {
        if ( Constants.isTourchUsing )
        {
            Constants.isUsingOtherComponent = false;
            playerAnim.SetBool("isHoldingTourch", true);
            Torch.SetActive(true);
        }
    }

    public void ThrowSpearDisable()
    {
    }

    /// <summary>
    /// TeacherLeaveRoom runs by name 2 s later and enables the first EnemyPetrol found, so the
    /// scene must contain one.
    /// </summary>
    public void PlayerPhonePose()
    {
        playerAnim.SetTrigger("phonePose");
        Invoke("TeacherLeaveRoom", 2);
    }

    /// <summary>
    /// Both flags are set true first so a flag left cleared cannot end this at once. After 1 s it
    /// turns the CameraPivot object toward yaw 120; the loop has no stop test of its own and runs
    /// until another loop clears lerpCoBool.
    /// </summary>
    public IEnumerator MoveCamBehindPlayer()
    {
        lockBool = true;
        lerpCoBool = true;

        yield return new WaitForSeconds(1f);

        if ( lockBool == true )
        {
            GameObject objCam = GameObject.FindGameObjectWithTag("CameraPivot");
            while ( lerpCoBool == true )
            {
                Vector3 rot = objCam.transform.eulerAngles;
                rot = new Vector3(rot.x, Mathf.LerpAngle(rot.y, 120f, Time.deltaTime), rot.z);
                objCam.transform.eulerAngles = rot;

                yield return new WaitForEndOfFrame();
            }
            lerpCoBool = true;
        }
        yield return null;
    }

    public void TeacherLeaveRoom()
    {

        EnemyPetrol teacherPetrol = GameObject.FindObjectOfType<EnemyPetrol>();
        teacherPetrol.enabled = true;


    }

    public void StopDance()
    {
        playerAnim.SetBool("ChangeColth", false);
    }

    public void ChangeClothDance()
    {
        playerAnim.SetBool("ChangeColth", true);
    }

    /// <summary>
    /// Civilians with health above 1 get a random alert pose of 1 or 2 and have their child named
    /// sightviewSprite hidden. Each such object needs a HealthController, an Animator and that
    /// child.
    /// </summary>
    public void CivilianHandsUp()
    {

        enemiesType = FindObjectsOfType<EnemiesType>();

        for ( int i = 0; i < enemiesType.Length; i++ )
        {

            int rndAnim = UnityEngine.Random.Range(1, 3);

            if ( enemiesType[i].isCivilian && enemiesType[i].gameObject.GetComponent<HealthController>().health > 1 )
            {
                if ( enemiesType[i].gameObject.GetComponent<HealthController>().health > 1 )
                {

                    enemiesType[i].gameObject.GetComponent<Animator>().SetInteger("civilianAlert", rndAnim);

                    enemiesType[i].gameObject.transform.FindChild("sightviewSprite").gameObject.SetActive(false);

                }

            }

        }


    }

    /// <summary>
    /// The timer coroutine runs on this component, so it stops if this GameObject is deactivated.
    /// </summary>
    public void ShowTimer()
    {
        Timer.SetActive(true);

        StartCoroutine(HUD.startTimer());

    }

    /// <summary>
    /// Cash shows only on the bank level, while both hands show on every level.
    /// </summary>
    public void EnableRobberyHand()
    {
        EnableCash();
        robberyLeftHand.SetActive(true);
        robberyRightHand.SetActive(true);

    }

    public void DisableRobberyHand()
    {
        DisableCash();
        robberyLeftHand.SetActive(false);
        robberyRightHand.SetActive(false);

    }

    /// <summary>
    /// The level check lives here, so callers of the robbery hand methods need not test the level.
    /// </summary>
    public void EnableCash()
    {

        if ( Constants.Selected_Level == Constants.bankLevel )
        {
            cash.SetActive(true);
        }

    }

    public void DisableCash()
    {

        if ( Constants.Selected_Level == Constants.bankLevel )
        {
            cash.SetActive(false);
        }

    }
}
