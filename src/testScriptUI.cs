using UnityEngine;
using System.Collections;

public class testScriptUI : MonoBehaviour {


	public GameObject MainmenuManager;
	IEnumerator Start()
	{
		// Half a second later the menu manager is turned on, after the other scene objects have
		// started.
		yield return new WaitForSeconds (0.5f);
		MainmenuManager.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
