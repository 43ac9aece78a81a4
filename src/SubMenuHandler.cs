/*
 * Runs the level-clear, game-over and rate-us popups from one component, plus the resume button.
 * Start freezes game time and hides the HUD. Then, based on the object's tag, it pays the run's
 * score out as credit, records unlocks, stars and achievements, and logs the screen to analytics.
 * Each button handler sets the time scale back to 1, then either shows the HUD again or spawns the
 * Menu/Loading prefab, and destroys the popup. All shared state is static in Constants and
 * PlayerPrefsManager, so the values read here are whatever gameplay left when the popup appeared.
 */
using UnityEngine;
using UnityEngine.UI;
public class SubMenuHandler : MonoBehaviour {
    public GameObject DescriptionObject;
    public Text BonusCollectedText;
    [Header("for Level Clear Menu Only")]
    public Sprite[] LevelClearDescriptionSprites;
    public GameObject StarsParent;
    [Header("for Level Fail Menu Only")]
    public Sprite[] LevelFailedDescriptionSprites;
    [Header("for Rate Us Menu Only")]
    public GameObject rateUSStarParent;
    void Awake() {
        // The first child must carry a Canvas. Giving it the main camera in Awake means it is set
        // before Start runs and before the popup is shown.
        transform.GetChild(0).GetComponent<Canvas>().worldCamera = Camera.main;
    }
    void Start() {
        // Freezes gameplay while the popup is open; each button handler below puts it back to 1
        // before the popup is destroyed.
        Time.timeScale = 0;
        GameManager.Instance.HideHudMenu();
        if (this.transform.tag == "LevelClearMenu") {
            AudioManager.Instance.playSFX("LevelClearSfx");
            // Only clearing the newest unlocked level raises the unlock count and progress. For
            // example, with 5 unlocked and level 3 replayed, both stay unchanged.
            if (PlayerPrefsManager.GetUnlockLevels() == Constants.CurrentLevel) {
                PlayerPrefsManager.incrementUnlockLevel();
                UpdateGameProgress();
            }
            // A fixed 100 completion bonus is added before the score is shown and credited, so a
            // run that scored 450 shows and credits 550.
            Constants.Score += 100;
            BonusCollectedText.text = "Bonus Collected: " + Constants.Score + "$";
            PlayerPrefsManager.AddCredit(Constants.Score);
            GiveStars();
            // TargetImpact resets perfectShotsCounter to 0 on any non-centre hit, so a positive
            // value means the latest scored hit was a centre hit. The achievement fires when this
            // streak of levels reaches exactly 5, and the game-over branch resets it.
            if (Constants.perfectShotsCounter > 0) {
                Constants.perfectScoredLevelCounter++;
                if (Constants.perfectScoredLevelCounter == 5) {
                    PlayGamesManager.instance.UnlockAchieevment(Constants.achievement_complete_5_levels_with_perfect_score);
                }
            }
            FirebaseManager.instance.LogScreen("SuccessMode" + Constants.CurrentMode + "Level" + Constants.CurrentLevel);
        }

        else if (this.transform.tag == "GameOverMenu")
        {
            AudioManager.Instance.playSFX("LevelFailedSfx");
            Image descriptionImage = DescriptionObject.GetComponent<Image>();
            // gameOverReason is used directly as an index, so every reason code needs a sprite at
            // that position; Timer sets 0 when time runs out.
            descriptionImage.sprite = LevelFailedDescriptionSprites[Constants.gameOverReason];
            descriptionImage.SetNativeSize();
            BonusCollectedText.text = "Bonus Collected: " + Constants.Score + "$";
            // A failed run still pays out what it scored, but without the 100 bonus.
            PlayerPrefsManager.AddCredit(Constants.Score);
            FirebaseManager.instance.LogScreen("FailedMode" + Constants.CurrentMode + "Level" + Constants.CurrentLevel);
            // Any failure restarts both the level counter and the perfect-level streak.
            Constants.levelsCounter = 0;
            Constants.perfectScoredLevelCounter = 0;
        }

        // Checked for every popup tag, against the balance after any credit just added.
        if (PlayerPrefsManager.AvailableCredit > 3000) {
            PlayGamesManager.instance.UnlockAchieevment(Constants.achievement_collect_3000_credit);
        }
    }

    /// <summary>
    /// Grades the clear as LevelPlayTime divided by the level's entry in timePerLevel, times 100:
    /// above 60 gives three stars, above 50 two, otherwise one. For example, 33 against a limit of
    /// 60 is 55%, which gives two stars. The level index comes from
    /// PlayerPrefsManager.CurrentLevel. The result is stored in Constants.starsPerLevel and saved
    /// through SetLevelStars.
    /// </summary>
    void GiveStars() {
        float scorePercentage = 0;
        int currentLevel = PlayerPrefsManager.CurrentLevel;
        scorePercentage = (Constants.LevelPlayTime / Constants.timePerLevel[currentLevel]) * 100;
        if (scorePercentage > 60) {
            Constants.starsPerLevel[currentLevel] = 3;
        }
        else if (scorePercentage > 50) {
            Constants.starsPerLevel[currentLevel] = 2;
            // Two stars hide child 5 and one star hides children 4 and 5, so StarsParent needs at
            // least six children.
            StarsParent.transform.GetChild(5).gameObject.SetActive(false);
        }
        else {
            Constants.starsPerLevel[currentLevel] = 1;
            StarsParent.transform.GetChild(4).gameObject.SetActive(false);
            StarsParent.transform.GetChild(5).gameObject.SetActive(false);
        }
        PlayerPrefsManager.SetLevelStars(Constants.starsPerLevel[currentLevel]);
    }

    /// <summary>
    /// Leaves scenetoload and the level numbers as they are, so the Loading prefab gets the current
    /// values.
    /// </summary>
    public void RestartButton() {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Constants.isGamePause = false;
        Time.timeScale = 1;
        Instantiate(Resources.Load("Menu/Loading"));
        AdsManager.Instance.ShowVideoAds();
        Destroy(this.gameObject);
    }
    public void MainMenuButton() {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Constants.isGamePause = false;
        Time.timeScale = 1;
        // The scene choice must be set before the Loading prefab is instantiated on the next line.
        Constants.scenetoload = 0;
        Instantiate(Resources.Load("Menu/Loading"));
        AdsManager.Instance.ShowVideoAds();
        Destroy(this.gameObject);
    }
    public void NextButton() {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Time.timeScale = 1;
        // The saved level and the in-memory level are both advanced so they stay in step.
        PlayerPrefsManager.CurrentLevel = PlayerPrefsManager.CurrentLevel + 1;
        Constants.CurrentLevel = Constants.CurrentLevel + 1;
        // Frees assets left over from the finished level before the loader is spawned; OnDestroy
        // calls this again.
        Resources.UnloadUnusedAssets();
        Instantiate(Resources.Load("Menu/Loading"));
        AdsManager.Instance.ShowVideoAds();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Opens the store page, saves the rate-us status as true, shows rateUSStarParent and restores
    /// the HUD. The popup is destroyed 0.1 s later rather than at once.
    /// </summary>
    public void Like()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        Time.timeScale = 1;
        Application.OpenURL("market://details?id=com.example.stuntgame");
        GameManager.Instance.ShowHudMenu();
        PlayerPrefsManager.SetRateUsStatus(true);
        rateUSStarParent.SetActive(true);
        Destroy(this.gameObject, 0.1f);
    }

    public void DisLike()
    {
        AudioManager.Instance.playSFX("DefaultButtonSfx");
        // Saves the same status as Like, so either answer counts as answered.
        PlayerPrefsManager.SetRateUsStatus(true);
        Time.timeScale = 1;
        GameManager.Instance.ShowHudMenu();
        Destroy(this.gameObject);
    }

    public void ResumeButton() {
        AudioManager.Instance.playSFX("PlayButtonSfx");
        Constants.isGamePause = false;
        Time.timeScale = 1;
        GameManager.Instance.ShowHudMenu();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Adds 100 / totalLevelsInGame to GameProgress. If both are integers the division truncates;
    /// 30 levels, for example, gives 3 per clear and 90 after all of them. The leaderboard receives
    /// progress times 2000, and the per-mode level achievements are checked once more than 15
    /// levels are unlocked.
    /// </summary>
    void UpdateGameProgress()
    {
        PlayerPrefsManager.GameProgress += 100 / Constants.totalLevelsInGame;
        FirebaseManager.instance.AnalyticsProgress(PlayerPrefsManager.GameProgress);
        PlayGamesManager.instance.UpdateLeaderboardScore(PlayerPrefsManager.GameProgress * 2000);
        if (PlayerPrefsManager.GetUnlockLevels() > 15) {
            PlayGamesManager.instance.UpdateLevelsAchivements(Constants.CurrentMode);
        }
    }

    public void OnDestroy() {
        // Runs on every path that destroys the popup, releasing assets it no longer references.
        Resources.UnloadUnusedAssets();
    }
}
