/*
 * Moves a nav agent between patrol points. Start waits two seconds before enabling the agent and
 * sending it to the first point. A coroutine checks for arrival once per second, halts the agent,
 * and starts turn(), which pauses and then picks the next point. The shared checkArrival flag
 * keeps these two coroutines from overlapping. Patrol stops for good once the AIController is
 * alert or superMoveStop is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPetrol : MonoBehaviour
{

    public bool superMoveStop = false;

    public float turningStay;
    public Transform[] points;

    private int destPoint = 0;
    private NavMeshAgent agent;
    private AIController AiController;
    public bool shouldStop = false;
    public bool is_civilian;

    private bool EscortingEnemies;
    public bool CollideToPlayer;

    public float movementSpeed = 0.6f;

    void Start()
    {
        AiController = GetComponent<AIController>();
        Invoke("startPetrolling", 2);

        // A single point marks an escort. turn() never advances an escort, so it stays at that
        // point.
        EscortingEnemies = (points.Length == 1);
        StartCoroutine(UpdatePetrol());
    }

    void startPetrolling()
    {
        agent = GetComponent<NavMeshAgent>();
        if (agent != null)
        {
            agent.enabled = true;
            // GotoNextPoint assigns points[destPoint] and then advances destPoint, so the index
            // always holds the next target rather than the current one.
            GotoNextPoint();
        }
    }



    void GotoNextPoint()
    {
        // Returns if no points have been set up
        if (points.Length == 0 || shouldStop)
            return;

        // Set the agent to go to the currently selected destination.
        if (agent != null)
            agent.destination = points[destPoint].position;

        // Choose the next point in the array as the destination,
        // cycling to the start if necessary.
        if (is_civilian)
        {
            int crntDestPoint = destPoint;
            // Civilians draw random indices until one differs from the current point. With one
            // point the loop is skipped, so the agent does not spin forever.
            while (crntDestPoint == destPoint && points.Length > 1)
                destPoint = UnityEngine.Random.Range(0, points.Length);
        }
        else
        {
            // Others cycle in order. With 3 points, destPoint 2 becomes (2+1)%3 = 0.
            destPoint = (destPoint + 1) % points.Length;
        }

    }

    private bool checkArrival = true;


    IEnumerator UpdatePetrol()
    {
        // The loop condition is checked only once per second, so an alert or a superMoveStop takes
        // up to a second to end patrolling.
        while (!AiController.isAlert && !superMoveStop)
        {
            if (points.Length > 0)

            {
                // checkArrival is false while turn() is running, which keeps a second turn coroutine
                // from starting during the pause.
                if (checkArrival && !AiController.isAlert && agent)
                {
                    // Until startPetrolling runs after two seconds, agent is null and the outer
                    // check fails, so no turn starts early.
                    if (agent != null && agent.enabled && agent.remainingDistance < 1f)
                    {
                        // Speed is set to zero to hold the agent in place during the pause;
                        // nothing in this class raises it again.
                        agent.speed = 0;
                        AiController.Anim.SetFloat("Translate", 0f);
                        StartCoroutine(turn());
                    }

                    else
                    {
                        AiController.Anim.SetFloat("Translate", movementSpeed);
                    }
                }
                if (AiController.isAlert && agent)
                {
                    AiController.Anim.SetBool("patrol", false);
                }
            }
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    void Update()
    {

    }


    IEnumerator turn()
    {
        if (EscortingEnemies)
        {
            // Escorts leave checkArrival false after this frame, so the loop above never starts
            // another turn.
            checkArrival = false;
            yield return false;
            yield break;
        }

        checkArrival = false;
        // The 0.1 second wait after choosing the next point lets remainingDistance update before
        // checkArrival reopens the check.
        yield return new WaitForSeconds(turningStay);

        GotoNextPoint();

        yield return new WaitForSeconds(0.1f);

        checkArrival = true;
    }


    public void CallOnTriggerEnter(Collider other)
    {
        // Only non-civilians set CollideToPlayer here, and OnTriggerExit clears it only for
        // civilians, so this class never clears it for a non-civilian.
        if (other.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER) && !is_civilian)
        {
            Collider[] colider = gameObject.GetComponents<Collider>();
            foreach (Collider c in colider)
            {
                if (c.isTrigger)
                {
                }
            }
            CollideToPlayer = true;
        }

    }

    void OnTriggerEnter(Collider other)
    {
    }

    private IEnumerable RemainInSight()
    {

        CollideToPlayer = true;

        yield return new WaitForEndOfFrame();
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER) && is_civilian)
        {
            CollideToPlayer = false;
        }
    }

    /// <summary>
    /// The flag is static, so once any instance resets the hint, no other instance does it again.
    /// </summary>
    private static bool is_reached_at_destination = false;

    void special_Case()
    {
        if (!is_reached_at_destination)
        {
            // If the current hint's kill target is exactly 100, it is set to 0.
            if (GameObject.FindGameObjectWithTag("HintSerializer")
                .GetComponent<HintsSerialActivation>().Hints[
                        GameObject.FindGameObjectWithTag("HintSerializer")
                            .GetComponent<HintsSerialActivation>().currentHintnumber].enemiesNeedtokilled == 100)
            {
                is_reached_at_destination = true;
                GameObject.FindGameObjectWithTag("HintSerializer")
                    .GetComponent<HintsSerialActivation>().Hints[
                        GameObject.FindGameObjectWithTag("HintSerializer")
                            .GetComponent<HintsSerialActivation>().currentHintnumber].enemiesNeedtokilled = 0;
            }
        }
    }
}
