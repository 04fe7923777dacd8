/*
 * Puts the player into and out of a balance walk when it enters triggers tagged balanceWalk,
 * balanceWalkEnd or fallDown. The start trigger halves both footstep volumes, sets the balance
 * animator flag, freezes rotation and vertical position, and turns off the NavMeshAgent a tenth of
 * a second later. The end trigger undoes each of these. A fallDown trigger plays the fall
 * animation and, 1.8 seconds later, applies 1000 damage through the health controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBalanceWalk : MonoBehaviour
{
    public Rigidbody playerRigidBody;
    public HealthController playerHealthController;
    public NavMeshAgent playerAgent;
    public Controller3DExample playerController;
    /// <summary>
    /// True from a start trigger until the next end trigger, so repeated start triggers halve the
    /// volumes only once.
    /// </summary>
    bool isCollide;
    public AudioSource leftFoot;
    public AudioSource rightFoot;

    void Start()
    {

    }

    void Update()
    {

    }

    public void BalanceWalkStart()
    {
        playerController.JamJoystick = true;
        playerController.playerAnim.SetBool("playerBalanceWalk", true);
        playerController.JamJoystick = false;
        playerRigidBody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY;
        // Invoke finds the method by its string name, so renaming DisableAgent breaks this delayed
        // call.
        Invoke("DisableAgent", .1f);
    }

    public void DisableAgent()
    {
        playerAgent.enabled = false;
    }

    public void BalanceWalkEnd()
    {
        // Frees vertical position again while keeping all rotation frozen.
        playerRigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        playerAgent.enabled = true;
        playerController.playerAnim.SetBool("playerBalanceWalk", false);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("balanceWalk"))
        {
            if (!isCollide)
            {
                // Example: a volume of 0.8 drops to 0.4 here and returns to 0.8 at the end
                // trigger.
                leftFoot.volume = leftFoot.volume / 2;
                rightFoot.volume = rightFoot.volume / 2;
                isCollide = true;
                BalanceWalkStart();
            }
        }

        if (col.gameObject.tag.Equals("balanceWalkEnd"))
        {
            // Doubling undoes the halving, so it happens only if a start trigger came first.
            if (isCollide)
            {
                leftFoot.volume = leftFoot.volume * 2;
                rightFoot.volume = rightFoot.volume * 2;
            }
            isCollide = false;
            BalanceWalkEnd();
        }

        if (col.gameObject.tag.Equals("fallDown"))
        {
            PlayerFallDown();
        }

    }

    public void PlayerFallDown()
    {
        playerController.playerAnim.SetBool("playerBalanceWalk", false);
        playerController.playerAnim.SetTrigger("fallDown");
        playerRigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        Invoke("PlayerDeath", 1.8f);
    }

    public void PlayerDeath()
    {
        playerHealthController.getHitWithDamage(1000.0f, 1, true);
    }
}
