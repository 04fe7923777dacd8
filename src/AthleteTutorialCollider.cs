using UnityEngine;

public class AthleteTutorialCollider : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // The trigger exists only in the magic move tutorial level and turns itself off everywhere
        // else.
        if (Constants.Selected_Level != Constants.MagicMoveTutoral)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
