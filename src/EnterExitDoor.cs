/*
 * Drives an Animator's Translate value from how far this object moved since the previous frame,
 * but only while overrideMovement is false.
 */
using UnityEngine;

public class EnterExitDoor : MonoBehaviour
{
    private Vector3 prevLocation;
    public Animator Anim;
    public float movementThreshold = 1;

    public bool overrideMovement = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!overrideMovement)
        {
            // prevLocation starts at the world origin, so the first measured distance is taken
            // from there.
            var dist = Vector3.Distance(gameObject.transform.position, prevLocation);
            prevLocation = gameObject.transform.position;

            // With the default threshold of 1, a move of 0.05 in a frame sets Translate to 0.
            if (dist >= movementThreshold)
            {
                Anim.SetFloat("Translate", 1.0f);
            }
            else
            {
                Anim.SetFloat("Translate", 0f);
            }
        }
    }

}
