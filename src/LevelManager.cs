/*
 * Fills the level-select grid from saved progress. It caps UnlockedLevels at 25. For each unlocked
 * index it hides child 0 and shows children 1 to 3. It shows one more star child, 4 to 6, per
 * earned star, and shows child 7 on the entry after the saved current level.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] lockArray;


    // Use this for initialization
    private void Start()
    {
        Constants.CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
        Constants.starsPerLevel = MyPlayerPrefs.GetIntArray("starsPerLevel", Constants.starsPerLevel);
        if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 25)
        {
            PlayerPrefs.SetInt("UnlockedLevels", 25);
        }

        // The loop is inclusive, so lockArray and starsPerLevel need UnlockedLevels + 1 entries,
        // up to 26 after the cap.
        for (var i = 0; i <= PlayerPrefs.GetInt("UnlockedLevels", 0); i++)
        {
            lockArray[i].transform.GetChild(0).gameObject.SetActive(false);

            lockArray[i].transform.GetChild(1).gameObject.SetActive(true);
            lockArray[i].transform.GetChild(2).gameObject.SetActive(true);
            lockArray[i].transform.GetChild(3).gameObject.SetActive(true);

            // For example, two stars turns on children 4 and 5, and three stars also turns on
            // child 6.
            if (Constants.starsPerLevel[i] > 0)
            {
                lockArray[i].transform.GetChild(4).gameObject.SetActive(true);
            }

            if (Constants.starsPerLevel[i] > 1)
            {
                lockArray[i].transform.GetChild(5).gameObject.SetActive(true);
            }

            if (Constants.starsPerLevel[i] > 2)
            {
                lockArray[i].transform.GetChild(6).gameObject.SetActive(true);
            }

            // Child 7 shows on index i when i + 1 equals the saved CurrentLevel. A saved level of
            // 3 marks index 2.
            if (i + 1 == PlayerPrefs.GetInt("CurrentLevel", 0))
            {
                lockArray[i].transform.GetChild(7).gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
