/*
 * Keeps a second copy of every air gun's upgrade stats in PlayerPrefs under keys prefixed with
 * backUp, along with a pending flag and running cash and gold deltas. LoadBackup snapshots the
 * live PreferenceManager values once and marks an upgrade as pending. itemUpgraded adds each
 * change to the deltas, UpgradeItems hands the deltas to ServerCallHandler, and Reset copies the
 * snapshot back into PreferenceManager and clears the flag and deltas. Each key is the prefix plus
 * a stat name plus a gun index, for indexes 0 to itemsListLength minus 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemUpgradeManager
{
    #region Contants

    public static string Key_cashDelta = "CashDelta";
    public static string Key_goldDelta = "GoldDelta";

    public static string KEY_IS_UPGRADE_PENDING = "IsUpgradePending";
    // to store the pending transaction temporarily
    public static string backUp = "bkp";

    //item List Length
    public static int itemsListLength = 4;

    #endregion Contants

    #region Public Methods *************************************************

    /// <summary>
    /// Adds to the stored totals instead of replacing them. With CashDelta at 100, itemUpgraded(50,
    /// -20) leaves 150 and lowers GoldDelta by 20, and negative values are accepted.
    /// </summary>
    public static void itemUpgraded(int pCashDelta, int pGoldDelta)
    {
        setCashDelta(getCashDelta() + pCashDelta);
        setGoldDelta(getGoldDelta() + pGoldDelta);
    }

    // Load the peristed and pending upgrade values to backup which is used
    public static void LoadBackup()
    {
        // The pending check stops a second call from overwriting the first snapshot with values
        // that may already include later upgrades. The deltas are zeroed only when a new snapshot
        // starts.
        if (!getIsUpgradePending())
        {
            loadBackupOfItemUpgradeValues();
            setIsUpgradePending(1);

            //safety value
            setCashDelta(0);
            setGoldDelta(0);
        }
    }

    /// <summary>
    /// Writes the snapshot back into PreferenceManager, then clears the flag and both deltas so the
    /// next LoadBackup takes a fresh snapshot. If no snapshot keys exist, the float stats fall back
    /// to the STATCONSTANTS minimums and the levels to 0.
    /// </summary>
    public static void Reset()
    {
        resetUpgradeItemsValues();
        setIsUpgradePending(0);
        //safety values
        setCashDelta(0);
        setGoldDelta(0);
    }

    public static void UpgradeItems(MonoBehaviour obj, Action<ServerConstants.ResponceStatusCodes, string> upgradeItemsStatusCallback)
    {
        // Sends the accumulated deltas. Nothing here clears them, so they stay until Reset or the
        // setters run.
        UpgradeItems(obj, getCashDelta(), getGoldDelta(), upgradeItemsStatusCallback);
    }

    public static void UpgradeItems(MonoBehaviour obj, int pCashDelta, int pGoldDelta, Action<ServerConstants.ResponceStatusCodes, string> upgradeItemsStatusCallback)
    {
        ServerCallHandler.UpgradeItems(obj, pCashDelta, pGoldDelta, upgradeItemsStatusCallback);
    }

    #endregion Public Methods ******************************************

    #region  Private Methods *************************************************

    /// <summary>
    /// Copies each gun's live values from PreferenceManager into the backup key with the same
    /// index.
    /// </summary>
    public static void loadBackupOfItemUpgradeValues()
    {
        for (int i = 0; i < itemsListLength; i++)
        {
            setAirGunDamage(i, PreferenceManager.getAirGunDamage(i));
            setAirGunDamageLevel(i, PreferenceManager.getAirGunDamageLevel(i));
            setAirGunZoom(i, PreferenceManager.getAirGunZoom(i));
            setAirGunZoomLevel(i, PreferenceManager.getAirGunZoomLevel(i));
            setAirGunCapacity(i, PreferenceManager.getAirGunCapacity(i));
            setAirGunCapacityLevel(i, PreferenceManager.getAirGunCapacityLevel(i));
            setAirGunStability(i, PreferenceManager.getAirGunStability(i));
            setAirGunStabilityLevel(i, PreferenceManager.getAirGunStabilityLevel(i));
        }
    }

    public static void resetUpgradeItemsValues()
    {
        for (int i = 0; i < itemsListLength; i++)
        {
            PreferenceManager.setAirGunDamage(i, getAirGunDamage(i));
            PreferenceManager.setAirGunDamageLevel(i, getAirGunDamageLevel(i));
            PreferenceManager.setAirGunZoom(i, getAirGunZoom(i));
            PreferenceManager.setAirGunZoomLevel(i, getAirGunZoomLevel(i));
            PreferenceManager.setAirGunCapacity(i, getAirGunCapacity(i));
            PreferenceManager.setAirGunCapacityLevel(i, getAirGunCapacityLevel(i));
            PreferenceManager.setAirGunStability(i, getAirGunStability(i));
            PreferenceManager.setAirGunStabilityLevel(i, getAirGunStabilityLevel(i));
        }
    }

    /// <summary>
    /// Writes explicit zeros, so afterwards the float getters return 0 instead of their
    /// STATCONSTANTS defaults, which apply only when a key is absent.
    /// </summary>
    public static void clearBackupData()
    {
        for (int i = 0; i < itemsListLength; i++)
        {
            setAirGunDamage(i, 0);
            setAirGunDamageLevel(i, 0);
            setAirGunZoom(i, 0);
            setAirGunZoomLevel(i,0);
            setAirGunCapacity(i,0);
            setAirGunCapacityLevel(i, 0);
            setAirGunStability(i,0);
            setAirGunStabilityLevel(i, 0);
        }
    }

    public static int getAirGunZoomLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunZoomLevel" + index, 0);
    }

    public static float getAirGunZoom(int index)
    {
        // The default argument is evaluated on every call, so an index past the end of
        // GunMinBarrel throws even when the key exists.
        return PlayerPrefs.GetFloat(backUp + "AirGunZoom" + index, STATCONSTANTS.GunMinBarrel[index]);
    }

    public static int getAirGunCapacityLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunCapacityLevel" + index, 0);
    }

    public static float getAirGunCapacity(int index)
    {
        // Capacity falls back to GunMinEngine, and stability below falls back to GunMinArmor,
        // under the same indexing rule.
        return PlayerPrefs.GetFloat(backUp + "AirGunCapacity" + index, STATCONSTANTS.GunMinEngine[index]);
    }

    public static float getAirGunStability(int index)
    {
        return PlayerPrefs.GetFloat(backUp + "AirGunStability" + index, STATCONSTANTS.GunMinArmor[index]);
    }

    public static int getAirGunStabilityLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunStabilityLevel" + index, 0);
    }

    public static float getAirGunDamage(int index)
    {
        return PlayerPrefs.GetFloat(backUp + "AirGunDamage" + index, STATCONSTANTS.GunMinDamage[index]);
    }

    public static int getAirGunDamageLevel(int index)
    {
        return PlayerPrefs.GetInt(backUp + "AirGunDamageLevel" + index, 0);
    }

    public static void setAirGunDamageLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunDamageLevel" + index, pLevel);
    }

    public static void setAirGunDamage(int index, float pDamage)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunDamage" + index, pDamage);
    }

    public static void setAirGunStabilityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunStabilityLevel" + index, pLevel);
    }

    public static void setAirGunStability(int index, float pStability)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunStability" + index, pStability);
    }

    public static void setAirGunZoomLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunZoomLevel" + index, pLevel);
    }

    public static void setAirGunZoom(int index, float pZoom)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunZoom" + index, pZoom);
    }

    public static void setAirGunCapacityLevel(int index, int pLevel)
    {
        PlayerPrefs.SetInt(backUp + "AirGunCapacityLevel" + index, pLevel);
    }

    public static void setAirGunCapacity(int index, float pCapacity)
    {
        PlayerPrefs.SetFloat(backUp + "AirGunCapacity" + index, pCapacity);
    }

    public static void setIsUpgradePending(int value)
    {
        PlayerPrefs.SetInt(ItemUpgradeManager.KEY_IS_UPGRADE_PENDING, value);
    }

    public static bool getIsUpgradePending()
    {
        // Only a stored 1 counts as pending; a missing key or any other number, such as 2, reads
        // as false.
        return PlayerPrefs.GetInt(ItemUpgradeManager.KEY_IS_UPGRADE_PENDING, 0) == 1;
    }

    public static void setCashDelta(int value)
    {
        PlayerPrefs.SetInt(ItemUpgradeManager.Key_cashDelta, value);
    }

    public static int getCashDelta()
    {
        return PlayerPrefs.GetInt(ItemUpgradeManager.Key_cashDelta, 0);
    }

    public static void setGoldDelta(int value)
    {
        PlayerPrefs.SetInt(ItemUpgradeManager.Key_goldDelta, value);
    }

    public static int getGoldDelta()
    {
        return PlayerPrefs.GetInt(ItemUpgradeManager.Key_goldDelta, 0);
    }
    #endregion Private Methods *************************************************

}
