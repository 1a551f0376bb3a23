/*
 * Gives one shared instance whose five int properties go straight to PlayerPrefs on every get and
 * set, each defaulting to 0. Nothing is cached, so every read sees the latest write, and
 * PlayerPrefs.DeleteAll puts all five back to 0.
 */
using UnityEngine;

/// <summary>
/// Player progress, kept in PlayerPrefs under each property's name so it outlives scene loads.
/// </summary>
public class _DataManager
{
    /// <summary>
    /// Created once when the type is first used; it holds no fields of its own.
    /// </summary>
    public static _DataManager instance = new _DataManager();

    public int TotalCoins
    {
        get { return PlayerPrefs.GetInt("TotalCoins", 0); }
        set { PlayerPrefs.SetInt("TotalCoins", value); }
    }

    public int CurrentSelectedBike
    {
        get { return PlayerPrefs.GetInt("CurrentSelectedBike", 0); }
        set { PlayerPrefs.SetInt("CurrentSelectedBike", value); }
    }

    public int CurrentSelectedBiker
    {
        get { return PlayerPrefs.GetInt("CurrentSelectedBiker", 0); }
        set { PlayerPrefs.SetInt("CurrentSelectedBiker", value); }
    }

    public int CurrentActiveLevel
    {
        get { return PlayerPrefs.GetInt("CurrentActiveLevel", 0); }
        set { PlayerPrefs.SetInt("CurrentActiveLevel", value); }
    }

    public int TotalUnlockedLevels
    {
        get { return PlayerPrefs.GetInt("TotalUnlockedLevels", 0); }
        set { PlayerPrefs.SetInt("TotalUnlockedLevels", value); }
    }
}
