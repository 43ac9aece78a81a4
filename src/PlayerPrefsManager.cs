/*
 * Reads and writes saved progress as PlayerPrefs ints under fixed keys, and each getter gives 0
 * when its key is absent. Credit and unlocked levels are read, changed and written back, so
 * AddCredit(50) with 120 saved stores 170. SetLevelStars also saves the whole
 * Constants.starsPerLevel array as one comma-joined string.
 */
using UnityEngine;

/// <summary>
/// Saved progress, on the same PlayerPrefs keys the scripts read directly.
/// </summary>
public static class PlayerPrefsManager
{
    public static int CurrentLevel
    {
        get { return PlayerPrefs.GetInt("CurrentLevel", 0); }
        set { PlayerPrefs.SetInt("CurrentLevel", value); }
    }

    public static int GameProgress
    {
        get { return PlayerPrefs.GetInt("GameProgress", 0); }
        set { PlayerPrefs.SetInt("GameProgress", value); }
    }

    public static int AvailableCredit
    {
        get { return PlayerPrefs.GetInt("Credit", 0); }
    }

    public static int GetUnlockLevels()
    {
        return PlayerPrefs.GetInt("UnlockedLevels", 0);
    }

    public static void incrementUnlockLevel()
    {
        PlayerPrefs.SetInt("UnlockedLevels", GetUnlockLevels() + 1);
    }

    public static void AddCredit(int credit)
    {
        PlayerPrefs.SetInt("Credit", AvailableCredit + credit);
    }

    // Any non-zero value marks the rate-us prompt as answered.
    public static void SetRateUsStatus(bool status)
    {
        PlayerPrefs.SetInt("RateUsStatus", status ? 1 : 0);
    }

    public static void SetLevelStars(int stars)
    {
        // The index is the saved CurrentLevel. The array has 26 entries, so a value outside 0 to
        // 25 throws IndexOutOfRangeException before anything is saved.
        Constants.starsPerLevel[CurrentLevel] = stars;
        MyPlayerPrefs.SetIntArray("starsPerLevel", Constants.starsPerLevel);
    }
}
