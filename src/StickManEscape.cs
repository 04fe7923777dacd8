using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The escaping player's tool label.
/// </summary>
public class StickManEscape : MonoBehaviour {

	public Text EquipedText;
}
