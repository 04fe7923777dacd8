/*
 * Declares no fields or methods; it is only a component type.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {
}
