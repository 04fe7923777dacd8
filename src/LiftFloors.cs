/*
 * A component whose only member is the Floors enum.
 */
using UnityEngine;

public class LiftFloors : MonoBehaviour {

	public enum Floors { Ground, First }
}
