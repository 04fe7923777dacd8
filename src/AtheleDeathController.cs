/*
 * Handles trigger contacts for a scripted tutorial moment. When a collider tagged enemyColider
 * enters while stop is set, it shows a move-aside hint and freezes every enemy by stopping its
 * animator and nav agent and clearing SuperMove.allowToMove. With death set instead, it plays a
 * death on that collider's parent. When the player enters, it unfreezes the enemies, hides the
 * hint and bloom, and sets allowToMove and isPlayerMoveAside so movement resumes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class AtheleDeathController : MonoBehaviour
{
    public BloomAndFlares camBloom;
    public bool stop;
    public bool death;
    public Collider stopColider;
    public AIController aiControl;
    public Text tutorialText;
    public GameObject hand;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        // Any exception, such as a missing component, is logged and swallowed. Steps that ran
        // before it keep their effect, and the rest of the handler is skipped.
        try
        {
            if (col.gameObject.tag.Equals("enemyColider"))
            {
                if (stop)
                {
                    // Raising step 1 to 2 lets the next check pass, so the hint shows at step 1 or
                    // step 2 and at no other step.
                    if (supermoveintroduction.magicTutorialSteps == 1)
                    {
                        supermoveintroduction.magicTutorialSteps = 2;
                    }
                    if (supermoveintroduction.magicTutorialSteps == 2)
                    {
                        tutorialText.text = "Move aside to avoid Athlete";
                        hand.SetActive(true);
                        // Slides the hand to local x 65 over one second on a loop, using estimated
                        // time so the motion does not depend on the game's time scale.
                        LeanTween.moveLocalX(hand, 65, 1).setLoopClamp().setUseEstimatedTime(true);
                    }
                    SuperMove.allowToMove = false;
                    GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
                    for (int i = 0; i < enemies.Length; i++)
                    {
                        enemies[i].GetComponent<Animator>().speed = 0;
                        enemies[i].GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                    }
                    // Clearing stop and disabling stopColider means the freeze happens only on the
                    // first qualifying entry.
                    stop = false;
                    stopColider.enabled = false;
                }
                else if (death)
                {
                    // The death components are read from the parent of the entering collider, so
                    // the collider itself must sit on a child object.
                    col.transform.parent.GetComponent<SuperMove>().enabled = false;
                    col.transform.parent.GetComponent<superMoveFollow>().enabled = false;
                    col.transform.parent.GetComponent<HealthController>().deathStars.SetActive(true);
                    col.transform.parent.GetComponent<HealthController>().PlayDeathSound();
                    col.transform.parent.GetComponent<Animator>().SetInteger("State", 2);
                    col.transform.parent.GetComponent<Animator>().SetInteger("DeathType", 1);

                }
            }

            if (col.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
            {
                GameObject[] enemies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
                for (int i = 0; i < enemies.Length; i++)
                {
                    var superMove = enemies[i].GetComponent<SuperMove>();
                    superMove.enabled = true;
                    // Agents are switched back on at speed 1 and animators at normal speed, which
                    // undoes the freeze applied in the stop branch.
                    enemies[i].gameObject.GetComponent<UnityEngine.NavMeshAgent>().enabled = true;
                    enemies[i].gameObject.GetComponent<UnityEngine.NavMeshAgent>().speed = 1;
                    enemies[i].gameObject.GetComponent<Animator>().speed = 1;
                }
                hand.SetActive(false);
                tutorialText.enabled = false;
                camBloom.enabled = false;
                SuperMove.allowToMove = true;
                supermoveintroduction.isPlayerMoveAside = true;

            }
        }
        catch (System.Exception x)
        {
            Debug.Log(x);
        }

    }

}
