/*
 * Runs the player's climb. PlayerClimb sets the static isPlayerClimbong flag, hides the jump
 * collider, plays the climb sound and fires the IsClimb animator trigger, leaving rotation frozen.
 * EnableAgent turns the NavMeshAgent back on and clears the flag one second later through Delay.
 * The other public methods disable the agent or hide the button.
 */
using UnityEngine;

public class PlayerClimbUp : MonoBehaviour
{
    public Rigidbody playerRigidBody;
    public NavMeshAgent playerAgent;
    public Controller3DExample playerController;
    /// <summary>
    /// Static, so every instance and DetectPlayer read and write one shared climbing state.
    /// </summary>
    public static bool isPlayerClimbong = false;
    public GameObject btn;
    public GameObject jumpCol;
    public AudioSource climbSound;

    void Start()
    {

    }
    

    void Update()
    {

    }

    public void PlayerClimb()
    {
        isPlayerClimbong = true;
        jumpCol.SetActive(false);
        playerRigidBody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        playerAnimation();
    }

    void playerAnimation()
    {
        playerRigidBody.constraints = RigidbodyConstraints.None;
        PlayClimbSound();
        playerController.playerAnim.SetTrigger("IsClimb");
        playerRigidBody.constraints = RigidbodyConstraints.FreezeRotation;
    }

    void PlayClimbSound()
    {
        climbSound.Play();
    }

    public void Delay()
    {
        isPlayerClimbong = false;
    }

    public void EnableAgent()
    {
        Invoke("Delay",1f);
        playerAgent.enabled = true;
    }

    public void DisableAgent()
    {
        playerAgent.enabled = false;
        
    }

    public void DisableButton()
    {
        btn.SetActive(false);
    }
}
