/*
 * Replaces the Animator's root motion with a straight advance along world z, scaled by the
 * Runspeed parameter.
 */
using UnityEngine;
 
[RequireComponent(typeof(Animator))]
public class RootMotionScript : MonoBehaviour
{
 
    public RootMotionScript()
    {
 
    }
 
    void OnAnimatorMove()
    {
        Animator anim = GetComponent<Animator>();
 
        if (anim)
        {
            Vector3 newPosition = transform.position;
            // With Runspeed 2 and a 0.02 s frame, the object moves 0.04 units along z.
            newPosition.z += anim.GetFloat ("Runspeed") * Time.deltaTime;
            transform.position = newPosition;
        }
    }
}
