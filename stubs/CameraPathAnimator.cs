// Stand-in for the Camera Path 3 plug-in's animator: Play only records that the path is playing.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour {

	public bool isPlaying;

	public void Play () {
		isPlaying = true;
	}
}
