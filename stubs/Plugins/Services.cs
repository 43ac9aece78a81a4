// Plain stand-ins for the online services: the ad network, Google Play Games and Firebase
// Analytics. Each sets its static in Awake and prints what it was asked; no ad is shown, nobody is
// signed in and nothing is sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void LoadAllAds()
    {
        Console.WriteLine("ads: load all ads");
    }

    public void ShowVideoAds()
    {
        Console.WriteLine("ads: show video ad");
    }
}

public class PlayGamesManager : MonoBehaviour
{
    public static PlayGamesManager instance;
    private readonly HashSet<string> mUnlocked = new HashSet<string>();

    void Awake()
    {
        instance = this;
    }

    public void UnlockAchieevment(string id)
    {
        if (mUnlocked.Add(id))
        {
            Console.WriteLine("play games: achievement unlocked " + id);
        }
    }

    public void UpdateLeaderboardScore(int score)
    {
        Console.WriteLine("play games: leaderboard score " + score);
    }

    public void UpdateLevelsAchivements(int mode)
    {
        Console.WriteLine("play games: levels achievements for mode " + mode);
    }
}

public class FirebaseManager : MonoBehaviour
{
    public static FirebaseManager instance;

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string screen)
    {
        Console.WriteLine("analytics: screen " + screen);
    }

    public void AnalyticsProgress(int progress)
    {
        Console.WriteLine("analytics: progress " + progress);
    }
}
