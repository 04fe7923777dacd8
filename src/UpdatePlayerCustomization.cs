/*
 * Applies saved customization on Start: it shows the body chosen in
 * PlayerCustomizeSelectPlayer.playerNum and, when stored, the chosen cap and glasses.
 */
using UnityEngine;

public class UpdatePlayerCustomization : MonoBehaviour
{

    public GameObject[] caps;
    public GameObject[] glasses;
    int playerCapNum;
    int playerGlassesNum;
    public GameObject[] playersType;

    void Start()
    {
        ShowPlayer();
        UpdatePlayerCap();
        UpdatePlayerGlasses();
        // Stored numbers are 1-based, with 0 meaning none: cap 2 hides every cap and then shows
        // caps[1], while 0 leaves the scene's caps as they are.
        if (playerCapNum > 0)
        {
            foreach (GameObject obj in caps)
            {
                obj.SetActive(false);
            }
            caps[playerCapNum - 1].SetActive(true);
        }
        if (playerGlassesNum > 0)
        {
            foreach (GameObject obj in glasses)
            {
                obj.SetActive(false);
            }
            glasses[playerGlassesNum-1].SetActive(true);
        }
    }

    void Update()
    {
        
    }

    public void ShowPlayer()
    {
        for(int i=0;i<playersType.Length;i++)
        {
            playersType[i].SetActive(false);
        }

        // playerNum is used directly as a 0-based index, unlike the cap and glasses numbers.
        playersType[PlayerCustomizeSelectPlayer.playerNum].SetActive(true);
    }

    public void UpdatePlayerCap()
    {
        playerCapNum = PreferenceManager.GetPlayerCapNum();
    }

    public void UpdatePlayerGlasses()
    {
        playerGlassesNum = PreferenceManager.GetPlayerGlasses();
    }
}
