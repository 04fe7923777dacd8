/*
 * Drives a tool-selection bar: each selection handler activates a Buttons entry and usually one
 * Weapons entry, and several slide Pointer along local X over one second with LeanTween. Start
 * selects Attack first. Once the rod is chosen, hasRod stays true, so later Attack selections keep
 * the rod weapon shown.
 */
using UnityEngine;

public class TrySelection : MonoBehaviour
{

    /// <summary>
    /// Indexed directly up to 6 for the wrench, so it needs at least seven entries; Weapons needs
    /// four and Weaponicons three.
    /// </summary>
    public GameObject[] Buttons;
    public GameObject[] Weapons;
    public GameObject[] Weaponicons;
    public StickManEscape player;
    bool hasRod;
    public GameObject Pointer;

    void Start()
    {
        OnAttackSelection();
    }

    void Update()
    {

    }

    void DisableAllButtons()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].SetActive(false);
        }
    }

    void DisableAllWeapons()
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(false);
        }
    }

    public void OnAttackSelection()
    {
        DisableAllButtons();
        Buttons[0].SetActive(true);
        DisableAllWeapons();
        // Weapons are cleared first, and then Weapons[2] is re-enabled, so the rod stays visible
        // after it has been picked.
        if (hasRod)
        {
            Weapons[2].SetActive(true);
        }
        LeanTween.moveLocalX(Pointer, 168, 1f);
    }

    /// <summary>
    /// Adds Buttons[0] without clearing the other buttons, and shows no weapon.
    /// </summary>
    public void OnKeySelection()
    {
        Buttons[0].SetActive(true);
        DisableAllWeapons();
    }

    void OnPushSelection()
    {
        DisableAllButtons();
        Buttons[2].SetActive(true);
        DisableAllWeapons();
        LeanTween.moveLocalX(Pointer, 38.4f, 1f);
    }

    void OnPullSelection()
    {
        DisableAllButtons();
        Buttons[1].SetActive(true);
        DisableAllWeapons();
        LeanTween.moveLocalX(Pointer, 106f, 1f);
    }

    public void OnHammerSelection()
    {
        Buttons[1].SetActive(true);
        DisableAllWeapons();
        Weapons[0].SetActive(true);
    }

    public void OnFileSelection()
    {
        Buttons[5].SetActive(true);
        DisableAllWeapons();
        Weapons[1].SetActive(true);
        // Also updates the player's equipped-item text.
        player.EquipedText.text = "You can cut the fence \n with the cutter";
    }

    public void OnRodSelection()
    {
        hasRod = true;
        DisableAllButtons();
        Buttons[4].SetActive(true);
        DisableAllWeapons();
        Weapons[2].SetActive(true);
        Weaponicons[2].SetActive(true);
        LeanTween.moveLocalX(Pointer, 172.34f, 1f);
    }

    public void OnWrenchSelection()
    {
        Buttons[6].SetActive(true);
        DisableAllWeapons();
        Weapons[3].SetActive(true);
    }
}
