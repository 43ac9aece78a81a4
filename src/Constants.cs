/// <summary>
/// Values shared by every scene of a session: the level tables, the state of the level being
/// played and the achievement ids. Tables are indexed by the zero-based level.
/// </summary>
public static class Constants
{
    public static int totalLevelsInGame = 25;
    public static int CurrentMode = 1;
    public static int CurrentLevel = 0;
    // Scene 1 is the level, scene 0 the menu.
    public static int scenetoload = 1;

    public static int[] TargetScorePerLevel =
    {
        20, 22, 24, 26, 28, 33, 36, 39, 42, 45, 48, 52, 56, 60, 64, 65, 70, 72, 75, 78, 84, 88, 90, 92, 96, 100
    };

    public static int[] bulletsPerLevel =
    {
        5, 5, 5, 5, 5, 6, 6, 6, 6, 6, 8, 8, 8, 8, 8, 10, 10, 10, 10, 10, 12, 12, 12, 12, 12, 12
    };

    // Seconds allowed for each level.
    public static int[] timePerLevel =
    {
        60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 75, 75, 75, 75, 75, 90, 90, 90, 90, 90, 100, 100, 100, 100, 100, 100
    };

    // One entry per saved level 0 to 25; the level selection reads index 25.
    public static int[] starsPerLevel = new int[26];

    public static bool isParkingComplete;
    public static bool isGameOver;
    public static bool isGamePause;
    public static bool isCameraAnimation;
    public static bool activateArrow;
    public static bool permisionToGetCar;
    public static float Zoomingvalue;
    public static int Score;
    // Seconds left on the level timer; LevelPlayTime keeps it when the level is cleared.
    public static float GameStartTime;
    public static float LevelPlayTime;
    public static float PlayerHealth = 1f;
    public static int totalTargets;
    public static int requiredTarget;
    public static int bulletsLeft;
    public static int coinCount;
    // 0 when the time ran out, 1 when the arrows ran out.
    public static int gameOverReason;
    public static int levelsCounter;
    public static int perfectShotsCounter;
    public static int perfectScoredLevelCounter;

    public static string achievement_hit_moving_target = "achievement_hit_moving_target";
    public static string achievement_5_perfect_shots = "achievement_5_perfect_shots";
    public static string achievement_complete_10_levels_consecutive = "achievement_complete_10_levels_consecutive";
    public static string achievement_complete_5_levels_with_perfect_score = "achievement_complete_5_levels_with_perfect_score";
    public static string achievement_collect_3000_credit = "achievement_collect_3000_credit";
}
