using UnityEngine;

/// <summary>
/// The level's hints in order, on the object tagged "HintSerializer".
/// </summary>
public class HintsSerialActivation : MonoBehaviour {

	public HintDesc[] Hints;
	public int currentHintnumber;
}
