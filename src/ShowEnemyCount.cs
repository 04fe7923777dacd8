/*
 * Shows the must-kill panel 1.5 s after start when Constants.mustKillEnemies is set. A coroutine
 * writes Constants.totalEnemies into the label every 0.2 s and hides the panel once the count
 * reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowEnemyCount : MonoBehaviour
{
    public GameObject mustKillUI;
    public Text killEnemy;

    // Use this for initialization
    void Start()
    {
        
        Invoke("ShowKillUI", 1.5f);
        StartCoroutine(DelayUpdate());
    }

    IEnumerator DelayUpdate()
    {
        // The loop never ends, so the text keeps refreshing for as long as this object runs
        // coroutines.
        while (true)
        {
            UpdateText();
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void ShowKillUI()
    {
        if (Constants.mustKillEnemies)
        {
            mustKillUI.SetActive(true);
        }        
    }

    public void DisableKillUI()
    {
        mustKillUI.SetActive(false);
    }

    public void UpdateText()
    {
        // At zero or below, the label keeps its last value and the panel is hidden.
        if(Constants.totalEnemies > 0)
        {
            killEnemy.text = Constants.totalEnemies.ToString();
        }
        else
        {
            DisableKillUI();
        }
    }
}
