using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On the Loading popup: loads the scene in Constants.scenetoload.
/// </summary>
public class Loading : MonoBehaviour
{
    private void Start()
    {
        SceneManager.LoadScene(Constants.scenetoload);
    }
}
