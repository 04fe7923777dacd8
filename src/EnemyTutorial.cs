/*
 * After one second, finds one enemy by tag and, when the camera tutorial preference is 0, turns
 * off its patrol. It then sets that enemy's Translate to 0 once its nav agent is within 0.3 of its
 * destination.
 */
using UnityEngine;

public class EnemyTutorial : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("WatchEnemy", 1f);
    }

    bool isWatching = false;
    GameObject enemy;

    void WatchEnemy()
    {
        enemy = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
        isWatching = true;

        if (PreferenceManager.getCameraTutorial() == 0)
        {
            enemy.GetComponent<EnemyPetrol>().enabled = false;
        }
    }

    void Update()
    {
        if (isWatching)
        {
            // Watching ends after the first near arrival, so Translate is reset only once.
            if (enemy.GetComponent<UnityEngine.NavMeshAgent>().remainingDistance < 0.3f)
            {
                enemy.GetComponent<Animator>().SetFloat("Translate", 0);
                isWatching = false;
            }
        }
    }
}
