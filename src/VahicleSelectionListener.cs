/*
 * Drives the car-selection screen. Each button carries this script, and OnClick switches on the
 * button's name. Start takes the first four children of CarsCollection as car models and the next
 * four as their parameter panels, hides them all and shows the pair at the saved CurrentCar index.
 * Left and Right step that index around 0–3, and every change rechecks the car's lock against
 * UnlockedLevels. That check sets the static Constants.permisionToGetCar, which gates moving on to
 * level selection.
 */
using UnityEngine;

public class VahicleSelectionListener : MonoBehaviour
{
    public Transform[] cars;
    public Transform[] carParameters;
    Transform carsCollection;
    Transform lockPanel;


    // Use this for initialization
    void Start()
    {
        carsCollection = GameObject.FindGameObjectWithTag("CarsCollection").transform;
        // Replaces any arrays assigned in the inspector, so CarsCollection needs at least eight
        // children in this order.
        cars = new Transform[4];
        cars[0] = carsCollection.GetChild(0);
        cars[1] = carsCollection.GetChild(1);
        cars[2] = carsCollection.GetChild(2);
        cars[3] = carsCollection.GetChild(3);

        carParameters = new Transform[4];
        carParameters[0] = carsCollection.GetChild(4);
        carParameters[1] = carsCollection.GetChild(5);
        carParameters[2] = carsCollection.GetChild(6);
        carParameters[3] = carsCollection.GetChild(7);

        cars[0].gameObject.SetActive(false);
        cars[1].gameObject.SetActive(false);
        cars[2].gameObject.SetActive(false);
        cars[3].gameObject.SetActive(false);

        carParameters[0].gameObject.SetActive(false);
        carParameters[1].gameObject.SetActive(false);
        carParameters[2].gameObject.SetActive(false);
        carParameters[3].gameObject.SetActive(false);
        lockPanel = GameObject.FindGameObjectWithTag("lockpanel").transform;
        SetCars();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        switch (this.gameObject.name)
        {        
            case "LeftButton":
                // The current car and its panel are hidden before the index changes; SetCars only
                // activates, so otherwise two cars would show.
                carParameters[PlayerPrefs.GetInt("CurrentCar", 0)].gameObject.SetActive(false);
                cars[PlayerPrefs.GetInt("CurrentCar", 0)].gameObject.SetActive(false);
                PlayerPrefs.SetInt("CurrentCar", PlayerPrefs.GetInt("CurrentCar", 0) - 1);
                // Stepping left from 0 gives −1, which wraps to 3.
                if (PlayerPrefs.GetInt("CurrentCar", 0) < 0)
                {
                    PlayerPrefs.SetInt("CurrentCar", 3);
                }
                SetCars();
                break;

            case "RightButton":
                carParameters[PlayerPrefs.GetInt("CurrentCar", 0)].gameObject.SetActive(false);
                cars[PlayerPrefs.GetInt("CurrentCar", 0)].gameObject.SetActive(false);
                PlayerPrefs.SetInt("CurrentCar", PlayerPrefs.GetInt("CurrentCar", 0) + 1);
                // Stepping right from 3 gives 4, which wraps to 0.
                if (PlayerPrefs.GetInt("CurrentCar", 0) > 3)
                {
                    PlayerPrefs.SetInt("CurrentCar", 0);
                }
                SetCars();
                break;

            case "BackButton":
                InitializeMenu();
                break;

            case "NextButton":
                // Moving on is blocked while the shown car is locked.
                if (Constants.permisionToGetCar)
                {
                    InitializeLevelMenu();
                }
                break;
            default:
                break;
        }
    }

    void InitializeMenu()
    {
        // Only the parameter panels are hidden here before the selection menu is destroyed and the
        // main menu is spawned.
        carParameters[0].gameObject.SetActive(false);
        carParameters[1].gameObject.SetActive(false);
        carParameters[2].gameObject.SetActive(false);
        carParameters[3].gameObject.SetActive(false);
        Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
        Instantiate(Resources.Load("Menu/MainMenu"));        
    }

    void InitializeLevelMenu()
    {
        carParameters[0].gameObject.SetActive(false);
        carParameters[1].gameObject.SetActive(false);
        carParameters[2].gameObject.SetActive(false);
        carParameters[3].gameObject.SetActive(false);
        Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
        Instantiate(Resources.Load("Menu/LevelSelection"));
    }

    /// <summary>
    /// Relies on the saved index being 0–3, which the Left and Right wraps maintain.
    /// </summary>
    void SetCars ()
    {
        cars[PlayerPrefs.GetInt("CurrentCar", 0)].gameObject.SetActive(true);
        carParameters[PlayerPrefs.GetInt("CurrentCar", 0)].gameObject.SetActive(true);
        CheckForCarUnlock();
    }

    /// <summary>
    /// Car 0 is always free; car 1 needs more than 3 unlocked levels, car 2 more than 7 and car 3
    /// more than 12. Disabling the UIPanel hides the lock overlay. For example, with 8 levels
    /// unlocked, cars 0–2 are free and car 3 shows its unlock message. Each branch sets the
    /// permission flag, so the car last shown decides it.
    /// </summary>
    void CheckForCarUnlock () {
        if (PlayerPrefs.GetInt("CurrentCar", 0) == 0)
        {
            lockPanel.GetComponent<UIPanel>().enabled = false;
            Constants.permisionToGetCar = true;
        }
        else if (PlayerPrefs.GetInt("CurrentCar", 0) == 1)
        {
            if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 3)
            {
                lockPanel.GetComponent<UIPanel>().enabled = false;
                Constants.permisionToGetCar = true;
            }
            else {
                lockPanel.GetComponent<UIPanel>().enabled = true;
                lockPanel.GetComponentInChildren<UILabel>().text = "Unlock After 4th Level";
                Constants.permisionToGetCar = false;
            }
        }
        else if (PlayerPrefs.GetInt("CurrentCar", 0) == 2)
        {
            if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 7)
            {
                lockPanel.GetComponent<UIPanel>().enabled = false;
                Constants.permisionToGetCar = true;
            }
            else
            {
                lockPanel.GetComponent<UIPanel>().enabled = true;
                lockPanel.GetComponentInChildren<UILabel>().text = "Unlock After 8th Level";
                Constants.permisionToGetCar = false;
            }
        }
        else if (PlayerPrefs.GetInt("CurrentCar", 0) == 3)
        {
            if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 12)
            {
                lockPanel.GetComponent<UIPanel>().enabled = false;
                Constants.permisionToGetCar = true;
            }
            else
            {
                lockPanel.GetComponent<UIPanel>().enabled = true;
                lockPanel.GetComponentInChildren<UILabel>().text = "Unlock After 13th Level";
                Constants.permisionToGetCar = false;
            }
        }

    }
}
