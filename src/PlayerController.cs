/*
 * A struct holding a static Instance and an OnDummyHit action, with slow-motion and zoom methods
 * whose bodies are empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MySDK;

public struct PlayerController {
		
	public static PlayerController Instance;
	public static Action OnDummyHit;

	public void StartSloMo(Image _breatherBar) {}

	public void OnZoomValueChanged (float _zoomValue) {}
	public void OnZoomIn (float _zoomValue) {}
	public void OnZoomOut (float _zoomValue) {}
}
