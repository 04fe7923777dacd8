using UnityEngine;

/// <summary>
/// The player's energy, saved under KEY_ENERGY.
/// </summary>
public static class EnergyManager {

	public const string KEY_ENERGY = "Energy";
	public const int MAX_ENERGY = 5;

	public static void FillEnergy () {
		PlayerPrefs.SetInt (KEY_ENERGY, MAX_ENERGY);
	}
}
