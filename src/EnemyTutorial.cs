using UnityEngine;

/// <summary>
/// One second after Start, finds an enemy, stops its patrol if the camera tutorial is not done, and
/// zeroes its walk animation once it arrives.
/// </summary>
public class EnemyTutorial : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("Function", 1f);
    }

    bool flag = false;
    GameObject obj;

    void Function()
    {
        // FindGameObjectWithTag returns just one enemy; with several tagged enemies, only that one
        // is affected.
        obj = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_ENEMY);
        flag = true;

        if (PreferenceManager.getCameraTutorial() == 0)
        {
            obj.GetComponent<EnemyPetrol>().enabled = false;
        }
    }

    void Update()
    {
        if (flag)
        {
            // Checked every frame until the agent is within 0.3 units, then the check stops.
            if (obj.GetComponent<UnityEngine.NavMeshAgent>().remainingDistance < 0.3f)
            {
                obj.GetComponent<Animator>().SetFloat("Translate", 0);
                flag = false;
            }
        }
    }
}
