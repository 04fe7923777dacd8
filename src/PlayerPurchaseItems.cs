/*
 * Holds one public flag recording whether a purchase already happened.
 */
using UnityEngine;

public class PlayerPurchaseItems : MonoBehaviour
{
    public bool isAlreadyPurchase;
}
