/*
 * Hides the assigned climb button object when a collider tagged as the player enters this object's
 * trigger.
 */
using UnityEngine;

public class ClimbButtonDisable : MonoBehaviour
{
    public GameObject climbButton;

    void Start()
    {

    }


    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
        {
            climbButton.SetActive(false);
        }
    }
}
