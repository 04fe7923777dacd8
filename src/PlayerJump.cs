/*
 * Starts a jump when the player enters a trigger tagged "jumpOn": it hides the climb collider and
 * one other collider, locks vertical position, plays a sound and fires the animator trigger. A
 * "jumpOff" trigger shows that collider again. Public methods switch the navigation agent off and
 * on, and move the body forward.
 */
using UnityEngine;

public class PlayerJump : MonoBehaviour {

    public NavMeshAgent playerAgent;
    public Animator playerAnimator;
    public Rigidbody playerRigidBody;
    public GameObject jumpButton;
    public float jumpForce;
    Collider collider;
    public GameObject colloider1;
    public GameObject climbColloider;
    public AudioSource JumpSound;

    bool isPlayJump = false;

    void PlayJumpSound()
    {
        JumpSound.Play();
    }
    public void EnableColliders()
    {
        colloider1.SetActive(true);
    }
    public void DisableColloider()
    {
        colloider1.SetActive(false);
    }
    // Use this for initialization
    void Start()
    { 
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayJump == false)
        {
        }
    }

    public void DoJumpEvent()
    {
        isPlayJump = true;
        // Replacing the constraints with Y-position only also unfreezes rotation until EnableAgent
        // restores the rotation locks.
        playerRigidBody.constraints = RigidbodyConstraints.FreezePositionY;
        PlayJumpSound();
        playerAnimator.SetTrigger("playerJumpDown");
    }

    public void DisableAgentJump()
    {
        playerAgent.enabled = false;
    }
    public void EnableAgent()
    {
        playerAgent.enabled = true;
        playerRigidBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        climbColloider.SetActive(true);
    }
    public void PlayerForceInForward()
    {
        playerRigidBody.constraints = RigidbodyConstraints.None;
        // Translate shifts the transform by jumpForce units along its local forward axis rather
        // than applying a physics force.
        playerRigidBody.transform.Translate(Vector3.forward * jumpForce);
        // The name string must match the method below; isPlayJump clears one second later.
        Invoke("Delay", 1f);

    }

    public void Delay()
    {
        isPlayJump = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == ("jumpOff"))
        {
            EnableColliders();

        }
        if (col.gameObject.tag == ("jumpOn"))
        {
            climbColloider.SetActive(false);
            DisableColloider();
            DoJumpEvent();

        }
        
    }
}
