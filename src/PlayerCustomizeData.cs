/*
 * Holds a scene reference to a player customization object for other components.
 */
using UnityEngine;

public class PlayerCustomizeData : MonoBehaviour {

    public GameObject playerCustomizeRef;

}
