/*
 * Handles taps on HUD buttons, telling them apart by the GameObject name. The pause button freezes
 * time and opens the pause menu. On Android it also asks the AdsManager object to show an
 * interstitial. The camera button asks the main camera to switch views.
 */
using UnityEngine;

public class HudMenuListener : MonoBehaviour {
    private Camera FrontCamera;

    private Camera MainCamera;


    // Use this for initialization
    private void Start () {
    }

    // Update is called once per frame
    private void Update () {
    }

    private void OnClick () {

        switch (gameObject.name) {
            case "PauseButton":
                // Pause is refused while already paused, after a loss, or after the level has
                // ended.
                if (!Constants.isGamePause)
                    if (!Constants.isGameOver)
                        if (!Constants.isParkingComplete) {
                            PauseGame();
                            if (Application.platform == RuntimePlatform.Android) {
                                GameObject.FindGameObjectWithTag("AdsManager").SendMessage("ShowInstertitials");
                            }
                        }
                break;
            case "CameraButton":
                GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("ChangeCamera");
                break;
        }
    }

    private void PauseGame () {
        Constants.isGamePause = true;
        // A time scale of 0 stops scaled time, physics and Invoke timers until the pause menu
        // restores it.
        Time.timeScale = 0.0f;
        Instantiate(Resources.Load("Menu/PauseMenu"));
    }
}
