using UnityEngine;

/// <summary>
/// On the object tagged Player: ends the level with a win or a loss and plays the matching sound
/// through the SoundManager beside it.
/// </summary>
public class MyCarControl : MonoBehaviour
{
    public void GameComplete()
    {
        Constants.levelsCounter++;
        // The time left is what the stars are given for.
        Constants.LevelPlayTime = Constants.GameStartTime;
        SendMessage("PlayWinningAudio");
        Instantiate(Resources.Load("Menu/LevelClearMenu"));
    }

    public void GameOver()
    {
        Constants.isGameOver = true;
        SendMessage("PlayFailAudio");
        Instantiate(Resources.Load("Menu/GameOverMenu"));
    }

    private void OnCollisionEnter(Collision collision)
    {
        SendMessage("PlayCollisionAudio");
    }
}
