/*
 * Deactivates its own object at startup unless the selected level equals levelToCome.
 */
using UnityEngine;

public class EnableLadders : MonoBehaviour
{
    public int levelToCome;


    void Start()
    {
        if (Constants.Selected_Level != levelToCome)
        {
            gameObject.SetActive(false);
        }
    }


    void Update()
    {

    }
}
