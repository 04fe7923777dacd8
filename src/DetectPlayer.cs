/*
 * Starts a climb when a collider tagged "playerClimb" enters this trigger. It checks the static
 * flag on PlayerClimbUp first, so a climb already under way is not started again.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectPlayer : MonoBehaviour
{
    public Button ClimbBtn;
    public Button ClimbDownBtn;
    public PlayerClimbUp PlayerClimbComponent;
    public bool climbUp = true;
    bool climbStarted;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag.Equals("playerClimb"))
        {
            if (!PlayerClimbUp.isPlayerClimbong)
            {
                climbStarted = true;
                PlayerClimbComponent.PlayerClimb();
            }
        }
    }
}
