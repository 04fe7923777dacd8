// Stand-in for the CN Joystick plug-in: the joystick components the scripts switch on and off
// (the touch input itself reaches the game through CnControls.CnInputManager).
using UnityEngine;

public class CNAbstractController : MonoBehaviour {
}

public class CNJoystick : CNAbstractController {
}
