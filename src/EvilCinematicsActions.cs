/*
 * Drives a cinematic character. Start plays the inspector-chosen animation and keeps the character
 * where it stands. MoveToFinalPosition sends its nav agent to finalPos, and Update keeps
 * re-issuing that destination until arrival, then switches to the sneak idle pose, faces the
 * princess and sets IsSneakIdelState.
 */
using UnityEngine;

public class EvilCinematicsActions : MonoBehaviour
{

    public enum Animtypes
    {
        IDLE,
        SNEAK_IDLE,
        WALK,
        ACTION
    }

    NavMeshAgent agent;
    public Animtypes currentType;
    public Animator Anim;
    public GameObject finalPos;
    PrincessCinematics princess;
    Vector3 destPos;

    public bool IsSneakIdelState;
    public GameObject particles;
    public GameObject evilMesh;
    public GameObject evilHeadMesh;
    public GameObject helBoard;
    bool isCheck;

    // Use this for initialization
    void Start()
    {
        particles.SetActive(false);
        agent = gameObject.GetComponent<NavMeshAgent>();
        PlayAnimation(currentType);
        // Starting destPos at the current position means any re-issued destination before
        // MoveToFinalPosition keeps the agent in place.
        destPos = agent.gameObject.transform.position;
        princess = GameObject.FindObjectOfType<PrincessCinematics>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isCheck)
        {
            // remainingDistance can read 0 before a path is computed, so arrival is only checked
            // once the path is no longer pending.
            if (!agent.pathPending && agent.remainingDistance < 0.01f)
            {
                PlayAnimation(Animtypes.SNEAK_IDLE);
                transform.LookAt(princess.gameObject.transform);
                isCheck = false;
                IsSneakIdelState = true;
            }
            else
            {
                agent.destination = destPos;
            }
        }
    }


    public void MoveToFinalPosition()
    {
        destPos = finalPos.transform.position;
        isCheck = true;
        agent.destination = destPos;

    }



    public void PlayAnimation(Animtypes type)
    {
        int anim = 0;
        // The Animator's state numbers differ from the enum's declared order. For example,
        // SNEAK_IDLE is the second enum entry but maps to state 2, so the switch is required
        // rather than casting the enum.
        switch (type)
        {

            case Animtypes.IDLE: anim = 0;
                break;
            case Animtypes.WALK: anim = 1;
                break;
            case Animtypes.SNEAK_IDLE: anim = 2;
                break;
            case Animtypes.ACTION: anim = 3;
                break;

        }
        Anim.SetInteger("state", anim);
    }
    public void enableFireEffect(bool enable)
    {
        particles.SetActive(enable);
    }
}
