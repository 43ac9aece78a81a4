/*
 * Handles the buttons of the pause, level-complete, game-over and rate-us popups. Each button
 * object carries this script, and OnClick switches on the GameObject's own name. Restart, Menu and
 * Next destroy the first popup found by tag, release unused assets and spawn Menu/Loading;
 * Constants.scenetoload or the saved CurrentLevel tells the loader what to load. The script
 * reaches the GameManager and AdsManager objects by tag and SendMessage, and keeps progress
 * directly in PlayerPrefs keys.
 */
using UnityEngine;

public class SubMenuListener : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Runs when the Next button appears. If the saved CurrentLevel is ahead of UnlockedLevels,
        // one more level is unlocked; for example, unlocked 3 and current 4 gives 4. It never adds
        // more than one per button instance.
        if (this.gameObject.name == "NextButton" && PlayerPrefs.GetInt("UnlockedLevels", 0) < PlayerPrefs.GetInt("CurrentLevel", 0))
        {
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 0) + 1); // Save Unlock Levels
        }

        if (this.gameObject.name == "RestartButton")
        {
            // Needs an object tagged GameManager in the scene; SendMessage calls HideHudMenu on it
            // by name.
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideHudMenu");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        // Every click stops arrow rotation first, including the rate-us buttons.
        arrowRotaion.AllowRotation = false;
        switch (this.gameObject.name)
        {
            case "ResumeButton":
                Time.timeScale = 1;
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("ShowHudMenu");
                Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
                Resources.UnloadUnusedAssets();
                Constants.isGamePause = false;
                if (Application.platform == RuntimePlatform.Android)
                {
                    // A fresh interstitial is requested only on Android, matching ShowAds, which
                    // shows one only there.
                    GameObject.FindGameObjectWithTag("AdsManager").SendMessage("RequestInterstitial");
                }
                break;

            case "RestartButton":
                ShowAds();
                RestartGame();
                break;

            case "MenuButton":
                ShowAds();
                InitializeMainMenu();
                break;

            case "NextButton":
                ShowAds();
                LoadNextLevel();
                break;
            case "LikeButton":
                Like();
                break;
            case "DisLikeButton":
                DisLike();
                break;
            default:
                break;
        }
    }

    void Like()
    {       
        Application.OpenURL("market://details?id=com.example.archerygame");
        // Both answers store the same value 10 under RateUsStatus.
        PlayerPrefs.SetInt("RateUsStatus", 10);
        Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
    }

    void DisLike()
    {
        PlayerPrefs.SetInt("RateUsStatus", 10);
        Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);        
    }

    void RestartGame()
    {
        arrowRotaion.AllowRotation = false;
        // Restart selects scene 1 for the loader, whereas InitializeMainMenu selects 0.
        Constants.scenetoload = 1;
        Constants.isGamePause = false;

        Time.timeScale = 1; // time scale set

        // Only the first popup found in the order pause, level-complete, game-over is destroyed;
        // the else chain stops there.
        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        }
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        }
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
        }
        Resources.UnloadUnusedAssets();
        Instantiate(Resources.Load("Menu/Loading"));
        Debug.Log(Constants.scenetoload);
    }

    void InitializeMainMenu()
    {
        Constants.isGamePause = false;
        Time.timeScale = 1; // time scale set

        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        }
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        }
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
        }

        Resources.UnloadUnusedAssets();
        Constants.scenetoload = 0;
        Instantiate(Resources.Load("Menu/Loading"));
    }

    void LoadNextLevel()
    {
        arrowRotaion.AllowRotation = false;
        Debug.Log("Next Level Loaded");
        Time.timeScale = 1; // time scale set

        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        }
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        }
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
        }

        Resources.UnloadUnusedAssets();

        // Advances the saved level and wraps anything past 25 back to 1, so 25 becomes 26 and then
        // 1. Constants.CurrentLevel is then reloaded from the saved value so the two agree.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 0) + 1); // save progress
        if (PlayerPrefs.GetInt("CurrentLevel", 0) > 25)
        {
            PlayerPrefs.SetInt("CurrentLevel", 1); // save progress
        }
        Constants.CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        Instantiate(Resources.Load("Menu/Loading"));
    }

    void ShowAds()
    {
        // Interstitials are shown only when running on Android; on other platforms the click skips
        // the ad.
        if (Application.platform == RuntimePlatform.Android)
        {
            GameObject.FindGameObjectWithTag("AdsManager").SendMessage("ShowInterstitial");
        }
    }

}
