// Stand-in for the Tapdaq ad plug-in's handler: there are no ads here, it logs what it would do.
using UnityEngine;

public class NORRELIATapdaqHandler : MonoBehaviour {

	public void showMainMenuTapdaq () {
		Debug.Log ("NORRELIATapdaqHandler: showing the main menu ad");
	}

	public void CloseMenuAd () {
		Debug.Log ("NORRELIATapdaqHandler: closing the menu ad");
	}
}
