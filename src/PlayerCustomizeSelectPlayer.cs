/*
 * Slides the character lineup between two preset positions for player selection. Each move reverts
 * the current customization, swaps which arrow button is visible, shifts the static playerNum by
 * one and then checks for a cap.
 */
using UnityEngine;

public class PlayerCustomizeSelectPlayer : MonoBehaviour
{
    /// <summary>
    /// Static, so the selected index is shared across instances and scenes.
    /// </summary>
    public static int playerNum = 0;

    public GameObject rightButton;
    public GameObject leftButton;
	
	public GameObject rightTarget;
	public GameObject leftTarget;
	public GameObject characterParent;
	public float upTime = 2f;

	public PlayerCustomizationManager playerCustomizationManager;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void MoveRight()
	{
		iTween.MoveTo (characterParent.gameObject, iTween.Hash ("position", rightTarget.transform.position, "time", upTime));
		playerCustomizationManager.RevertPlayer();
        // Each move hides its own button and shows the other, so presses alternate and playerNum
        // moves up and down by one.
        rightButton.SetActive(false);
        leftButton.SetActive(true);
        playerNum++;
		playerCustomizationManager.CheckPlayerHasCap ();
	}

	public void MoveLeft()
	{
		iTween.MoveTo (characterParent.gameObject, iTween.Hash ("position", leftTarget.transform.position, "time", upTime));
		playerCustomizationManager.RevertPlayer();
        leftButton.SetActive(false);
        rightButton.SetActive(true);
        playerNum--;
		playerCustomizationManager.CheckPlayerHasCap ();
	}
}
