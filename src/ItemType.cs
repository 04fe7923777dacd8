/*
 * A component whose Start and Update are empty, so it runs no logic.
 */
using UnityEngine;

public class ItemType : MonoBehaviour
{
    

    void Start()
    {

    }


    void Update()
    {

    }
    
}
