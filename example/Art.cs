using UnityEngine;

// The art assets both scenes share, as Unity's material assets outlive a scene: the shop dresses
// the characters through these materials and the level's player wears the same ones.
public static class Art {

	static Material shirt, pant, shoes;

	public static Material Shirt { get { return shirt ?? (shirt = Make ("Shirt")); } }
	public static Material Pant { get { return pant ?? (pant = Make ("Pant")); } }
	public static Material Shoes { get { return shoes ?? (shoes = Make ("Shoes")); } }

	static Material Make (string name) {
		Material material = new Material ();
		material.name = name;
		return material;
	}
}
