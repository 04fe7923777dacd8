/// <summary>
/// Starting (minimum) stats of the four air guns, by gun index.
/// </summary>
public static class STATCONSTANTS {

	public static float[] GunMinBarrel = { 1f, 1.25f, 1.5f, 2f };
	public static float[] GunMinEngine = { 10f, 15f, 20f, 30f };
	public static float[] GunMinArmor = { 0.5f, 0.6f, 0.7f, 0.8f };
	public static float[] GunMinDamage = { 10f, 15f, 20f, 30f };
}
