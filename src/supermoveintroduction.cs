/*
 * Runs the scripted tutorials for the super move, magic move and panda levels. Start waits one
 * second, then picks a setup from the component's flags, the selected level and whether
 * PreferenceManager's stored value for that tutorial is still not 1. It hides the combat buttons,
 * shows the enemies and may start a pickup coroutine that polls a Constants flag every frame. Once
 * pingTutorial becomes true, Update launches startSuperMoveTutorial. That coroutine slows the
 * enemies, hands them to superfollow, waits on further Constants flags for each step, records
 * completion and then gives the enemies back to their AIController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
public class supermoveintroduction : MonoBehaviour {
	public AudioSource holdSound;
    public GameObject sneakMode;
    public GameObject gunColliders,forcedTutorialColliders,gunPickUpColliders;
    public CNJoystick joystick;
	public GameObject supermoveEnemies;
	public Collider AttackButton;
	public GameObject SuperMoveButton,firingJoystick;
	public GameObject SuperMovePointer,HandAnim,rotateAround;
    public GameObject[] enemies;
    public bool pingTutorial;
	public bool isTutorial;
	public Text TutorialMsg;
    public GameObject gunCollider, tutorialCollider, punchButton,kickButton,spearButton;
    public bool isSuperMoveTutorail;
    public GameObject SuperMoveCollider;
    public bool isPandaTutorial;
    public GameObject pandaButton;
    public GameObject pandaButtonTutorialHand;
    public GameObject firingTutorial;
    public static bool isPlayerMoveAside;
    public Controller3DExample playerController;
    public static int magicTutorialSteps = 0;

	// Use this for initialization
	IEnumerator Start(){

		yield return new WaitForSeconds(1f);

        Constants.enemySound = false;

        // Only the first matching branch runs. Each tutorial branch needs its component flag, the
        // matching level and a stored preference other than 1, so a level whose preference is
        // already 1 drops through to the last branch.
        if (!isSuperMoveTutorail && Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1)
        {

            this.punchButton.SetActive(false);
            this.kickButton.SetActive(false);
            this.spearButton.SetActive(false);
            SuperMoveButton.SetActive(false);
            firingJoystick.SetActive(false);
            supermoveEnemies.SetActive(true);
            this.gunColliders.SetActive(true);
            // PickGun runs on its own; Start finishes without waiting for the gun to be picked up.
            this.StartCoroutine(this.PickGun());
            isPlayerMoveAside = false;
        }
		else if(isSuperMoveTutorail && Constants.Selected_Level == Constants.MagicMoveTutoral && PreferenceManager.getMagicMovetutorial() != 1)
		{
			// Resets the shared counter that tutorialEnemyCatch increments when the player reaches
			// a catch trigger.
			Constants.tutorialIncremental = 0;
			SuperMoveCollider.SetActive(true);

            punchButton.SetActive(false);
            kickButton.SetActive(false);
            spearButton.SetActive(false);
            SuperMoveButton.SetActive(false);
            firingJoystick.SetActive(false);
            supermoveEnemies.SetActive(true);

            gunPickUpColliders.SetActive(false);
            this.gunColliders.SetActive(true);
            this.StartCoroutine(this.PickMagicStaff());
        }
        else if (this.isPandaTutorial && Constants.Selected_Level == Constants.pandaLevel && PreferenceManager.GetPandaTutorial() != 1)
        {
            this.firingTutorial.SetActive(false);
            this.TutorialMsg.text = " ";
            this.TutorialMsg.gameObject.SetActive(true);
            Constants.tutorialIncremental = 0;
            pandaButton.SetActive(false);
            this.punchButton.SetActive(false);
            this.kickButton.SetActive(false);
            this.spearButton.SetActive(false);
            SuperMoveButton.SetActive(false);
            firingJoystick.SetActive(false);
            supermoveEnemies.SetActive(true);

            gunPickUpColliders.SetActive(false);
            this.gunColliders.SetActive(true);
        }
        else if (Constants.Selected_Level == Constants.superMoveTutorial || Constants.Selected_Level == Constants.MagicMoveTutoral || Constants.Selected_Level == Constants.pandaLevel)
        {
            supermoveEnemies.SetActive(true);
            TutorialMsg.gameObject.SetActive(false);
        }
    }

    void Update()
    {

        if (this.pingTutorial) {
			
			// The flag is cleared before the coroutine starts, so each true setting launches
			// startSuperMoveTutorial only once.
			pingTutorial = false;
			this.StartCoroutine(this.startSuperMoveTutorial());
        }
    }
    IEnumerator PickMagicStaff()
    {
        TutorialMsg.gameObject.SetActive(true);
        TutorialMsg.text = "Pick up the Magic Wand";

        // Polls once per frame until some other code sets Constants.isMagicStaffEquiped. If it
        // never becomes true, the collider swap below never happens.
        while (!Constants.isMagicStaffEquiped)
        {

            yield return new WaitForEndOfFrame();
        }
        this.gunCollider.SetActive(false);
        TutorialMsg.text = " ";
        this.gunColliders.SetActive(false);
        this.gunPickUpColliders.SetActive(true);
    }
	IEnumerator PickGun()
	{
		TutorialMsg.gameObject.SetActive (true);
		TutorialMsg.text = "Pick up the Sling Shot";
		// Clears the pick counter before waiting for the gun.
		Constants.pickGun = 0;
        while (!Constants.gunEquiped)
        {

            yield return new WaitForEndOfFrame();
        }
        this.gunCollider.SetActive(false);
        TutorialMsg.text = " ";

		this.gunColliders.SetActive (false);
		this.gunPickUpColliders.SetActive (true);
		// Unlike PickMagicStaff, the sling shot path also turns on the forced tutorial colliders
		// here.
		this.forcedTutorialColliders.SetActive(true);
	}

    IEnumerator startSuperMoveTutorial()
    {
        int count = 0;
        // Non-tutorial path: every enemy slows to 0.55, loses its AIController and starts
        // superfollow. Then the player's control appears at once, with no waiting or completion
        // step.
        if (!isTutorial)
        {
            for (int i = 0; i < this.enemies.Length; i++)
            {
                // Each enemy gets its own try block, so an exception from one entry is logged and
                // the loop goes on to the next.
                try
                {

                    EnemyPetrol temp_petrol = this.enemies[i].GetComponent<EnemyPetrol>();
                    if (temp_petrol)
                    {
                        temp_petrol.movementSpeed = .55f;
                    }
                    AIController temp_contoller = this.enemies[i].GetComponent<AIController>();
                    if (temp_contoller)
                    {
                        temp_contoller.enabled = false;
                    }

                    HealthController EHC = this.enemies[i].GetComponent<HealthController>();
                    if (EHC != null && EHC.superfollow != null)
                    {
                        EHC.superfollow.enabled = true;

                        EHC.superfollow.startFollow = true;

                    }

                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }

            }
			if (isSuperMoveTutorail) {
			
				SuperMoveButton.SetActive(true);
			} 
			else {

				firingJoystick.SetActive(true);
			}
        }
		else if ((Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial() != 1) || 
			(Constants.Selected_Level == Constants.MagicMoveTutoral && PreferenceManager.getMagicMovetutorial() != 1) || 
			(Constants.Selected_Level == Constants.pandaLevel && PreferenceManager.GetPandaTutorial() != 1))
        {
            
            gunPickUpColliders.SetActive(false);
            this.forcedTutorialColliders.SetActive(true);
            SuperMoveButton.SetActive(false);
            firingJoystick.SetActive(false);
            // Null entries are subtracted, so the wait below counts only real enemies. For
            // example, with 5 entries of which 1 is null, the target is 4.
            int total_enemies = this.enemies.Length;
            for (int i = 0; i < this.enemies.Length; i++)
            {
                if (this.enemies[i] == null)
                {
                    total_enemies--;
                    continue;
                }
                
                try
                {

                    EnemyPetrol temp_petrol = this.enemies[i].GetComponent<EnemyPetrol>();
                    if (temp_petrol)
                    {
                        temp_petrol.movementSpeed = .6f;
                    }
                    AIController temp_contoller = this.enemies[i].GetComponent<AIController>();
                    if (temp_contoller)
                    {
                        temp_contoller.enabled = false;
                    }

                    HealthController EHC = this.enemies[i].GetComponent<HealthController>();
                    if (EHC != null && EHC.superfollow != null)
                    {
                        // The tutorial collider is hidden as soon as any enemy with a superfollow
                        // is found.
                        this.tutorialCollider.SetActive(false);
                        EHC.superfollow.enabled = true;
                        
                        EHC.superfollow.startFollow = true;

                    }

                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }

            }
			// On the magic level the hold sound plays twice, one second apart, before the prompt.
			if(Constants.MagicMoveTutoral == Constants.Selected_Level){
				holdSound.Play();	
				yield return new WaitForSeconds (1f);
				holdSound.Play ();
			}
			if (isSuperMoveTutorail && !this.isPandaTutorial)
			{
				gunPickUpColliders.SetActive(false);
				this.forcedTutorialColliders.SetActive(true);
			}
			else if(!this.isPandaTutorial)
			{
				TutorialMsg.text ="Rotate Firing Joystick.";
				firingJoystick.SetActive(true);
				HandAnim.SetActive(true);


			}



            // Waits for Constants.superMoveEnemyCount to reach the non-null total, checking every
            // 0.17 s. It gives up after 40 checks, about 6.8 s, even if the count is short.
            while (Constants.superMoveEnemyCount < total_enemies && count < 40)
            {
                count++;
                yield return new WaitForSeconds(0.17f);
            }

            TutorialMsg.text = " ";
            // Needs an object named Tutorial that carries tutorialScripts. Its black screen stays
            // on for the rest of this sequence.
            GameObject.Find ("Tutorial").GetComponent<tutorialScripts> ().blackScreen.SetActive (true);
			yield return new WaitForSeconds(0.5f);
            TutorialMsg.gameObject.SetActive (true);
			if( this.isPandaTutorial) {
                this.pandaButton.SetActive(true);
                this.TutorialMsg.text = "Press Panda Button for help";
                this.pandaButtonTutorialHand.SetActive(true);
                gunPickUpColliders.SetActive(false);
                this.forcedTutorialColliders.SetActive(true);
            }
			if (isSuperMoveTutorail && !this.isPandaTutorial) {
				forcedTutorialColliders.SetActive (true);
			
				TutorialMsg.text ="Press super move button. To Slow Down Athletes"; 
				SuperMoveButton.SetActive (true);
				SuperMovePointer.SetActive (true);
				// Blocks until Constants.isSuperPressedBtn is set, then hides the pointer.
				while (!Constants.isSuperPressedBtn) {

					yield return new WaitForEndOfFrame ();
				}
				SuperMovePointer.SetActive (false);
			}
			else if(!this.isPandaTutorial){
				// Compares kills against the full array length, null entries included, unlike the
				// total used above.
				while (Constants.enemieskilledinSession < this.enemies.Length) {
				
					yield return new WaitForEndOfFrame ();
				}
				HandAnim.SetActive (false);
			}

			if( this.isPandaTutorial)
            {
				
				// The panda step waits for Constants.isPandaAlive before clearing the prompt and
				// the hand.
				while (!Constants.isPandaAlive)
                {

                    yield return new WaitForEndOfFrame();
                }
                TutorialMsg.text = " ";
                this.pandaButtonTutorialHand.SetActive(false);
            }
				
	
			if(Constants.Selected_Level == Constants.superMoveTutorial)
				TutorialMsg.text = " ";
			// The player's joystick is unjammed on every path through this branch.
			playerController.JamJoystick = false;
			// The magic branch records the magic tutorial and the sling shot branch records the
			// super move tutorial. The panda path writes no preference here.
			if (isSuperMoveTutorail && !this.isPandaTutorial) {
				
				PreferenceManager.setMagicMovetutorial ();
				SuperMoveCollider.SetActive(false);
			}
            else if(!this.isPandaTutorial)
            {
               
                PreferenceManager.setSuperMoveTutorial();
                this.forcedTutorialColliders.SetActive(false);

            }
			if(Constants.Selected_Level == Constants.MagicMoveTutoral)
			{
				// Waits on the static isPlayerMoveAside, which Start resets to false only in the
				// sling shot branch.
				while(!isPlayerMoveAside)
				{
					
					yield return new WaitForEndOfFrame ();
				}
			
				this.forcedTutorialColliders.SetActive(false);
			}	
			

            // Re-enables the AI on every object in the scene tagged as an enemy, not only those in
            // the array. Each one must have an AIController.
            GameObject[] enemeies = GameObject.FindGameObjectsWithTag(Constants.TANK3D_TAG_ENEMY);
            for (int i = 0; i < enemeies.Length; i++)
            {
                enemeies[i].GetComponent<AIController>().enabled = true;
				if(isSuperMoveTutorail)
                {
                    enemeies[i].GetComponent<AIController>().is_tutorial = false;
                }
            }
            
            // Enemies that are not super move enemies get all their box colliders and their
            // line-of-sight object switched back on.
            foreach (var enemy in this.enemies)
            {
                if (enemy)
                {
                    HealthController HC = enemy.GetComponent<HealthController>();
                    if (HC && !HC.is_superMoveEnemy)
                    {
                        BoxCollider[] cols = enemy.GetComponents<BoxCollider>();

                        foreach (var col in cols)
                        {
                            col.enabled = true;
                        }
                        AIController ai = enemy.GetComponent<AIController>();
                        if (ai && ai.lineofsight)
                        {
                            ai.lineofsight.SetActive(true);
                        }
                    }
                }

            }
        }
    }

}
