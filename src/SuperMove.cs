/*
 * Sends each enemy's nav agent toward its target every frame while the static allowToMove flag is
 * set, and plays its walk animation. The trigger script sets and clears that flag for every enemy
 * at once.
 */
using UnityEngine;

public class SuperMove : MonoBehaviour
{

    /// <summary>
    /// Static, so one flag gates every SuperMove instance together.
    /// </summary>
    public static bool allowToMove = false;


    public Transform target;
    public Transform previousPos;

    private UnityEngine.NavMeshAgent agent;
    private Animator anim;

    private int waitInc;
    private EnemiesType enemyType;

    // Use this for initialization
    void Start()
    {
        enemyType = GetComponent<EnemiesType>();
        agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();
        anim = gameObject.GetComponent<Animator>();
    }

    private bool flag;

    void Update()
    {
        if (allowToMove)
        {
            // Objects without a NavMeshAgent are skipped, which also skips their animation.
            if(agent != null)
            {
                agent.destination = target.position;
                anim.SetFloat("Translate", 1f);
            }
        }
    }

    public void Delay()
    {

    }

    public void GoToPreviousPosition()
    {
    }
}
