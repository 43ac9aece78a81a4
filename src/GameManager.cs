/*
 * Runs one level's session. Awake loads the level prefab and publishes the instance. Start resets
 * the shared static Constants fields, finds the HUD labels by tag and fills them from per-level
 * tables. The public Update methods refresh the HUD when called. Win and loss are decided in
 * UpdateTargetLabel and CheckForOutOfAmmo; both set isParkingComplete so the level ends only once,
 * then after a short delay hand off to MyCarControl on the object tagged Player.
 */
using com.ootii.Game;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private UILabel CreditText;
    private GameObject hudMenu;
    private UILabel bulletLeftLabel;
    private UILabel targetLeftLabel;
    private UILabel RequiredLabel;
    private UILabel ShotScoreLabel;
    /// <summary>
    /// Static, unlike the other labels; it is assigned in Start and stays null until then.
    /// </summary>
    public static UILabel MissedShotLabel;
    private UISprite healthBar;
    /// <summary>
    /// Set in Awake to the most recently awakened GameManager.
    /// </summary>
    public static GameManager Instance;

    private void Awake()
    {
        Instance = this;
        // Called in Awake so the level prefab is in the scene before any Start method runs,
        // including this class's tag lookups.
        InitializeLevel();
        hudMenu = GameObject.FindGameObjectWithTag("HudMenu").gameObject;
        Controller.allowThrowArrow = false;
    }

    // Use this for initialization
    private void Start()
    {
        // Static fields keep their values across scene loads, so each one is reset here before the
        // level begins.
        TargetingReticle.IsVisible = false;
        Constants.isParkingComplete = false;
        Constants.isGameOver = false;
        Constants.isGamePause = false;
        Constants.Zoomingvalue = 0;
        Constants.Score = 0;
        Constants.GameStartTime = 0;
        Constants.PlayerHealth = 1f;
        Constants.totalTargets = 0;
        Constants.activateArrow = true;

        bulletLeftLabel = GameObject.FindGameObjectWithTag("BulletLeftLabel").GetComponent<UILabel>();

        // set Level
        var g = GameObject.FindGameObjectWithTag("CurrentLevelLAbel");
        g.transform.GetChild(0).GetComponent<UILabel>().text = "Level " + (Constants.CurrentLevel + 1);
        // The level banner is destroyed three seconds after Start, once its text has been set.
        Destroy(g, 3.0f);

        Constants.coinCount = 0;

        targetLeftLabel = GameObject.FindGameObjectWithTag("TargetLeftLabel").GetComponent<UILabel>();
        RequiredLabel = GameObject.FindGameObjectWithTag("TargetRequiredLabel").GetComponent<UILabel>();

        ShotScoreLabel = GameObject.FindGameObjectWithTag("ShotScore").GetComponent<UILabel>();
        ShotScoreLabel.gameObject.SetActive(false);

        MissedShotLabel = GameObject.FindGameObjectWithTag("ShotMissed").GetComponent<UILabel>();
        MissedShotLabel.gameObject.SetActive(false);

        healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<UISprite>();

        CreditText = GameObject.FindGameObjectWithTag("CreditText").GetComponent<UILabel>();
        CreditText.text = "0$";

        //Mute Audio
        AudioListener.volume = 1.0f;

        // A stored SoundStatus of 1 mutes all audio; any other value, including the default 0,
        // keeps full volume.
        if (PlayerPrefs.GetInt("SoundStatus", 0) == 1)
        {
            AudioListener.volume = 0.0f;
        }

        // Both tables are indexed by PlayerPrefsManager.CurrentLevel, so each needs an entry for
        // every playable level index.
        Constants.requiredTarget = Constants.TargetScorePerLevel[PlayerPrefsManager.CurrentLevel];
        Constants.bulletsLeft = Constants.bulletsPerLevel[PlayerPrefsManager.CurrentLevel];

        AdsManager.Instance.LoadAllAds();

        // UpdateTargetLabel schedules CheckForOutOfAmmo and may start completion, so it must run
        // after requiredTarget and bulletsLeft are set above.
        UpdateTargetLabel();
        UpdateRequiredLable();
        SetTractorPosition();
        UpdateBulletLabel();
        CheckForRateUs();
    }


    // Update is called once per frame
    private void Update()
    {
    }

    private void InitializeCar()
    {
    }

    private void InitializeLevel()
    {
        var g = GameObject.FindGameObjectWithTag("Levels");
        var loadPosition = new Vector3(0.702481f, 1.52814f, 16.19595f);
        // The resource path joins CurrentMode with the one-based level number. For example, mode
        // value M with CurrentLevel 4 loads "Levels/LevelM5".
        var level = Resources.Load("Levels/Level" + Constants.CurrentMode + (Constants.CurrentLevel + 1));
        Instantiate(level, loadPosition, new Quaternion(), g.transform);
        // The achievement is requested only when levelsCounter is exactly 10, not for higher
        // counts.
        if (Constants.levelsCounter == 10)
        {
            PlayGamesManager.instance.UnlockAchieevment(Constants.achievement_complete_10_levels_consecutive);
        }
    }

    private void SetTractorPosition()
    {
        // Reads the saved CurrentLevel from PlayerPrefs rather than Constants. Values 21 to 25
        // move the object tagged MyPlayer to one fixed point and give it a 14-degree yaw; every
        // other value leaves it where the level placed it.
        var option = PlayerPrefs.GetInt("CurrentLevel", 0);
        switch (option)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                break;
            case 20:
                break;
            case 21:
                GameObject.FindGameObjectWithTag("MyPlayer").gameObject.transform.position =
                    new Vector3(2.95f, 0.14f, 30.42f);
                GameObject.FindGameObjectWithTag("MyPlayer").transform.eulerAngles = new Vector3(0, 14f, 0);
                break;
            case 22:
                GameObject.FindGameObjectWithTag("MyPlayer").gameObject.transform.position =
                    new Vector3(2.95f, 0.14f, 30.42f);
                GameObject.FindGameObjectWithTag("MyPlayer").transform.eulerAngles = new Vector3(0, 14f, 0);
                break;
            case 23:
                GameObject.FindGameObjectWithTag("MyPlayer").gameObject.transform.position =
                    new Vector3(2.95f, 0.14f, 30.42f);
                GameObject.FindGameObjectWithTag("MyPlayer").transform.eulerAngles = new Vector3(0, 14f, 0);
                break;
            case 24:
                GameObject.FindGameObjectWithTag("MyPlayer").gameObject.transform.position =
                    new Vector3(2.95f, 0.14f, 30.42f);
                GameObject.FindGameObjectWithTag("MyPlayer").transform.eulerAngles = new Vector3(0, 14f, 0);
                break;

            case 25:
                GameObject.FindGameObjectWithTag("MyPlayer").gameObject.transform.position =
                    new Vector3(2.95f, 0.14f, 30.42f);
                GameObject.FindGameObjectWithTag("MyPlayer").transform.eulerAngles = new Vector3(0, 14f, 0);
                break;

            default:

                break;
        }
    }

    private void CheckForRateUs()
    {
        // The rate-us menu is created only while RateUsStatus is still 0 and the saved level is
        // even. For example, level 4 shows it and level 5 does not.
        if (PlayerPrefs.GetInt("RateUsStatus", 0) == 0)
        {
            if (PlayerPrefs.GetInt("CurrentLevel", 0) % 2 == 0)
            {
                Instantiate(Resources.Load("Menu/RateUsMenu"));
            }
        }
    }

    public void HideHudMenu()
    {
        hudMenu.SetActive(false);
    }

    public void ShowHudMenu()
    {
        hudMenu.SetActive(true);
    }

    private void InstanstiateDescriptionPopup()
    {
        Instantiate(Resources.Load("MissonDescription"));
    }

    public void UpdateBulletLabel()
    {
        bulletLeftLabel.text = string.Empty + Constants.bulletsLeft;
    }

    public void UpdateHealthBar()
    {
        healthBar.fillAmount = Constants.PlayerHealth;
    }

    public void UpdateTargetLabel()
    {
        targetLeftLabel.text = string.Empty + Constants.totalTargets;
        // Runs one second later, so the win check below can set isParkingComplete first. That
        // stops the out-of-ammo branch from also firing.
        Invoke("CheckForOutOfAmmo", 1.0f);
        // For example, with requiredTarget 5 the level completes on the update that brings
        // totalTargets to 5, even if bulletsLeft is 0.
        if (Constants.totalTargets >= Constants.requiredTarget) // completed
        {
            if (!Constants.isGameOver)
            {
                if (!Constants.isParkingComplete)
                {
                    // isParkingComplete serves as the level-ended flag. Setting it before the
                    // delayed call means repeated label updates cannot schedule completion twice.
                    Constants.isParkingComplete = true;
                    arrowRotaion.AllowRotation = false;
                    Invoke("CallGameComplete", 0.5f);
                }
            }
        }
    }

    public void UpdateScoreLabel()
    {
        targetLeftLabel.text = string.Empty + Constants.totalTargets;
    }

    private void CheckForOutOfAmmo()
    {
        // Aiming stays locked whichever branch runs. Only activateArrow is restored when play
        // continues.
        arrowRotaion.AllowRotation = false;
        // Game over needs no bullets, no earlier end and fewer targets than required. A level that
        // has already met its target is never failed here.
        if (Constants.bulletsLeft == 0 && !Constants.isGameOver && !Constants.isParkingComplete &&
            Constants.totalTargets < Constants.requiredTarget) // out of ammo
        {
            Invoke("CallGameOver", 0.5f);
            // Marks the level as ended so later checks do not schedule CallGameOver again.
            // gameOverReason 1 marks the out-of-ammo loss.
            Constants.isParkingComplete = true;
            Constants.gameOverReason = 1;
        }
        else
        {
            // In this class, activateArrow returns to true only here and in Start, so after
            // ArrowFired the next shot waits for a target-label update.
            Constants.activateArrow = true;
        }
    }

    private void CallGameComplete()
    {
        arrowRotaion.AllowRotation = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<MyCarControl>().GameComplete();
    }

    private void CallGameOver()
    {
        arrowRotaion.AllowRotation = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<MyCarControl>().GameOver();
    }

    public void ArrowFired()
    {
        Constants.bulletsLeft--;
        UpdateBulletLabel();
        // Blocks further shots until the shot is resolved.
        Controller.allowThrowArrow = false;
        Constants.activateArrow = false;
    }

    private void UpdateRequiredLable()
    {
        RequiredLabel.text = string.Empty + Constants.requiredTarget;
    }

    private void UpdateShotScoer(int Score)
    {
        ShotScoreLabel.gameObject.SetActive(true);

        ShotScoreLabel.text = string.Empty + Score;

        // The score label hides itself 1.5 seconds after each shot score is shown.
        Invoke("HideShotLabel", 1.5f);
        arrowRotaion.AllowRotation = false;
    }

    private void HideShotLabel()
    {
        ShotScoreLabel.gameObject.SetActive(false);
    }
}
