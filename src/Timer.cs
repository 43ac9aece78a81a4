/*
 * Counts the level's time limit down on a label and a fill bar. When it runs out, it sends
 * GameOver to the Player object and sets gameOverReason to 0. Time spent in the opening camera
 * animation is excluded by recording the time since load for as long as isCameraAnimation is true.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    public UISprite timerBar;

	private float minutes;
    private float seconds;
    private float fraction;

    private float animationTimeFator;
    private bool isTimeUp;
    private int currentLevelTime;
    public GameObject timerLabel;
    private UILabel timerText;

    public UILabel currentLevel;
    public GameObject currentLevelBG;

    // Use this for initialization
    void Start()
    {
        isTimeUp = false;
        animationTimeFator = 0;
        currentLevelTime = Constants.timePerLevel[Constants.CurrentLevel];
        timerText = timerLabel.GetComponent<UILabel>();
        // The level-number background is removed 3 s after the timer starts.
        Destroy(currentLevelBG, 3);
    }

    void FixedUpdate()
    {
    }

    // For Smooth Count Down
    void Update()
    {
        if (Constants.isCameraAnimation)
        {
            animationTimeFator = Time.timeSinceLevelLoad;
        }
        if (!Constants.isGameOver && !Constants.isParkingComplete && !Constants.isGamePause && !isTimeUp && !Constants.isCameraAnimation)
        {
            CountDown();

            // The level ends when less than 1 s remains, and the label is then forced to 00:00:00.
            if (Constants.GameStartTime < 1)
            {
                GameObject.FindGameObjectWithTag("Player").gameObject.SendMessage("GameOver");
                string myTime = string.Format("{0:00}:{1:00}:{2:00}", 0, 0, 0);
                timerLabel.GetComponent<UILabel>().text = myTime;
                timerBar.fillAmount = 0.0f;
                isTimeUp = true;
                Constants.gameOverReason = 0;
            }
        }

    }

    void CountDown()
    {
        // Remaining time is |time since load − limit − animation time|. With a 60 s limit, a 5 s
        // animation and 20 s since load, this gives |20 − 60 − 5| = 45.
        Constants.GameStartTime = Mathf.Abs(Time.timeSinceLevelLoad - currentLevelTime - animationTimeFator);

        minutes = Mathf.FloorToInt(Constants.GameStartTime / 60);
        seconds = Mathf.FloorToInt(Constants.GameStartTime % 60);
        // The third field shows hundredths of a second, so 45.37 displays as 00:45:37.
        fraction = Mathf.FloorToInt((Constants.GameStartTime * 100) % 100);
        timerText.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction); 
        // The bar shows the remaining share of the limit, so 45 of 60 fills it to 0.75.
        timerBar.fillAmount = Constants.GameStartTime / currentLevelTime;
    }
    
}
