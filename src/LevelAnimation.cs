/*
 * Slides the pause, clear and fail submenus to y = -0.1 over two seconds when they start.
 * ignoretimescale lets the slide run while Time.timeScale is 0, as it is during pause. Objects
 * with any other name are not animated.
 */
using UnityEngine;

public class LevelAnimation : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        if (gameObject.name == "PauseSubMenu")
        {
            iTween.MoveTo(gameObject,
                iTween.Hash("y", -0.1f, "time", 2.0f, "ignoretimescale", true, "delay", 0f, "onupdate",
                    "myUpdateFunction"));
        }

        if (gameObject.name == "ClearSubMenu")
        {
            iTween.MoveTo(gameObject,
                iTween.Hash("y", -0.1f, "time", 2.0f, "ignoretimescale", true, "delay", 0f, "onupdate",
                    "myUpdateFunction"));
        }

        if (gameObject.name == "FailSubMenu")
        {
            iTween.MoveTo(gameObject,
                iTween.Hash("y", -0.1f, "time", 2.0f, "ignoretimescale", true, "delay", 0f, "onupdate",
                    "myUpdateFunction"));
        }
    }
}
