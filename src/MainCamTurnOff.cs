/*
 * Each frame, sets the main camera object active unless PlayerCustomizationManager's static
 * mainCamOff flag is true.
 */
using UnityEngine;

public class MainCamTurnOff : MonoBehaviour
{
    public GameObject mainCam;
    void Start()
    {

    }


    void Update()
    {
        if (PlayerCustomizationManager.mainCamOff)
        {
            mainCam.SetActive(false);
        }
        else
        {
            mainCam.SetActive(true);
        }
    }
}
