using UnityEngine;

/// <summary>
/// Episodes bought in the store. An unlocked episode is saved as "Episode" + index = 1.
/// </summary>
public class EpisodeManager : SingeltonBase<EpisodeManager> {

	/// <summary>
	/// Unlocks the episode with this 0-based index (2 = Episode 3).
	/// </summary>
	public void InappPurchased (int episodeIndex) {
		PlayerPrefs.SetInt ("Episode" + episodeIndex, 1);
		Debug.Log ("EpisodeManager: Episode" + (episodeIndex + 1) + " unlocked (index " + episodeIndex + ")");
	}
}
