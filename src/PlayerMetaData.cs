/*
 * Holds one player's clothing materials, glasses and cap objects, selected indices, and the
 * previous item and textures.
 */
using UnityEngine;

public class PlayerMetaData : MonoBehaviour
{
    public Material shirt;
    public Material pant;
    public Material shoes;
    public GameObject[] glasses;
    public GameObject[] caps;

    public int playerCapSelected;
    public int playerGlassesSelected;

    public GameObject previousCap;
    public Texture previousPant;
    public Texture previousShirt;
    public Texture previousShoes;
    public GameObject previoseGlasses;
}
