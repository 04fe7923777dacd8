/*
 * Drives the pre-mission screen: the begin button appears five seconds after Awake, and pressing
 * continue sets the shared Constants flags and slides the panel out. For most levels the HUD and
 * enemies start at once. For the familyBarBQ level a camera tour runs first, chained through
 * Invoke and coroutines: ShowPlayer, Delay, ShowCavemanDance, ShowCaveAround, CamReset,
 * RotateCamToBack and finally MissionStart. Both paths hide the pause button while the level's
 * tutorial is unfinished.
 */
using UnityEngine;
using P31RestKit;
using System.Collections;
using System.Collections.Generic;
using MySDK;
using UnityEngine.Analytics;

public class BeginScreen : MonoBehaviour {

	public GameObject miniMap;
	public GameObject beginButtonAnimate,beginButton;
	public AnimateTweenUsingPositionArray BeginScreenPanal;
	public GameObject HudItems, GameItems , pauseBtn ;
	public StickManSpawnManager spawnManager ;
	public GameObject[] showEnemyLevels;
	public GameObject camTarget ,cam ,camReset;
	public HudScript hudscript;
	bool missionStarted ;
	public GameObject showPlayer, showCannibals , racerPath ;
	public PlayerHealthController playerHealthController;
	public int timeToComplete = 60;
	bool lerpCoBool = true,lockBool = true;

	void Awake () {
		// Invoke looks the method up by its string name, so renaming ShowBeginButton breaks this
		// without a compile error.
		Invoke ("ShowBeginButton", 5.0f);
	}

	public void ShowBeginButton () {
		beginButtonAnimate.SetActive (true);
		beginButton.SetActive (true);
	}

	public void onMissionContinuePressed () {
		Constants.BeginPressed = true;
		Constants.isGameOver = true;
		Constants.isLevelComplete  = false;
		if (Constants.Selected_Level == 1) {
			racerPath.SetActive (true);
		}
		for (int i=0;i<showEnemyLevels.Length;i++) {
			// Matches a GameObject's name against the level number as text, so level 3 selects an
			// object named "3". The last match wins, and with no match the inspector-assigned
			// camTarget is kept.
			if (showEnemyLevels [i].name == Constants.Selected_Level.ToString ()) {
				camTarget = showEnemyLevels [i];
			}
		}
		// This branch points the camera at showCannibals and leaves the HUD and enemies to
		// MissionStart at the end of the tour. The else branch does the same setup inline.
		if (Constants.Selected_Level == Constants.familyBarBQ) {

			BeginScreenPanal.MoveToPostion (1, false, 0);
			camTarget = showCannibals;

			Invoke ("ShowPlayer", 1.0f);

		} else {

			missionStarted = true;
			Constants.isContinuePressed = true;
			BeginScreenPanal.MoveToPostion (1, false, 0);
			HudItems.SetActive (true);

			if (Constants.Selected_Level == 1 && PreferenceManager.getMovementtutorial () != 1) {
				pauseBtn.SetActive (false);
			} else if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1) {
				pauseBtn.SetActive (false);
			} else if (Constants.Selected_Level == 3 && PreferenceManager.GetFireExtinguisherTutorial () != 1) {
				pauseBtn.SetActive (false);
			} else if (Constants.Selected_Level == 4 && PreferenceManager.getcarttutorial () != 1) {
				pauseBtn.SetActive (false);
			} else if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial () != 1 || Constants.Selected_Level == Constants.MagicMoveTutoral && PreferenceManager.getMagicMovetutorial () != 1) {
				pauseBtn.SetActive (false);
			}


			if (Constants.Selected_Level == 3) {
				Constants.showTruck = true;
			}
			// Enemies are enabled here for every non-barbecue level, whereas MissionStart skips
			// playerPhonePoseLevel.
			spawnManager.EnableEnemiesAndKids();
		}
		gameObject.GetComponent<AnimateTweenUsingPositionArray> ().OutAnimation ();
		MainMenuManager.Instance.playClickSound ();
		Invoke ("showMinimap", 1.0f);
	}
		
	private void showMinimap()
	{
		Constants.miniMapReady = true;
		miniMap.SetActive (true);

	}

	void ShowZombies () {
		cam.GetComponent<Follow> ().enabled = false;
		cam.gameObject.transform.LookAt (camTarget.transform);
		cam.gameObject.transform.localEulerAngles = camTarget.transform.localEulerAngles;
		// The camera glides over 4 seconds, and the reset is invoked at 5 seconds, so the move
		// finishes first.
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camTarget.transform.localPosition, "time", 4));
		Invoke ("ZombieCamReset", 5.0f);
	}

	void ZombieCamReset () {
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camReset.transform.position, "time", 4));
		cam.gameObject.transform.localEulerAngles = camReset.transform.localEulerAngles;
		// MissionStart runs after 3 seconds, while the 4-second return move is still under way.
		Invoke ("MissionStart",3.0f);
	}

	public void ShowPlayer () {
		Invoke ("Delay",0.2f);
	}

	void Delay () {
		cam.GetComponent<Follow> ().enabled = false;
		ShowCavemanDance ();
	}
	public void ShowCavemanDance () {
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camTarget.transform.position, "time", 6));
		StartCoroutine (ShowCaveAround ());
	}

	public IEnumerator ShowCaveAround () {
		yield return new WaitForSeconds (2);
		// Turns 1 degree per frame for 200 frames, 200 degrees in all. The time this takes depends
		// on frame rate: about 3.3 seconds at 60 fps.
		for(int i = 0; i < 200; i++)
		{
			cam.transform.Rotate(Vector3.up * 1);         // Rotate it a little bit from the current position               

			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds (1);
		CamReset ();
	}
	public void CamReset () {
		iTween.MoveTo (cam.gameObject, iTween.Hash ("position", camReset.transform.position, "time", 3));

		StartCoroutine (RotateCamToBack ());
	}
	private IEnumerator RotateCamToBack () {

		while (lerpCoBool) {
			Vector3 rot = cam.transform.eulerAngles;
			// With t equal to deltaTime, each frame covers only a fraction of the remaining angle,
			// about 1/60 at 60 fps. The yaw therefore nears 90 without exactly reaching it, which
			// is why the loop stops inside the 88 to 91 window.
			rot = new Vector3 (rot.x, Mathf.LerpAngle (rot.y, 90, Time.deltaTime), rot.z);
			cam.transform.eulerAngles = rot;
			if (cam.transform.eulerAngles.y >= 88) {
				if (cam.transform.eulerAngles.y <= 91) {
					// lerpCoBool is a field and is never set back to true, so a later call skips
					// the loop and goes straight to MissionStart.
					lerpCoBool = false;
				}
			}
			yield return new WaitForEndOfFrame();
		}

		MissionStart ();
	}

	public void MissionStart () {
		// Turns back on the Follow component that Delay or ShowZombies disabled for the camera
		// tour.
		cam.GetComponent<Follow> ().enabled = true;
		missionStarted = true;
		Constants.isContinuePressed = true;
		HudItems.SetActive (true);

		if (Constants.Selected_Level == 1 && PreferenceManager.getMovementtutorial () != 1)
		{
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == Constants.fightTutorialLevel && PreferenceManager.getFighttutorial () != 1)
		{
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == 3 && PreferenceManager.GetFireExtinguisherTutorial () != 1)
		{
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == 4 && PreferenceManager.getcarttutorial () != 1)
		{
			pauseBtn.SetActive (false);
		} else if (Constants.Selected_Level == Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial () != 1 || Constants.Selected_Level == Constants.MagicMoveTutoral && PreferenceManager.getMagicMovetutorial () != 1)
		{
			pauseBtn.SetActive (false);
		}
            
            
		// On the phone-pose level, MissionStart does not spawn enemies.
		if (Constants.Selected_Level != Constants.playerPhonePoseLevel) {
			spawnManager.EnableEnemiesAndKids();
		}
	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
}
