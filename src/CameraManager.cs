using UnityEngine;

/// <summary>
/// On the main camera's object: switches the view between the main and the front camera.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public Camera MainCamera;
    public Camera FrontCamera;

    public void ChangeCamera()
    {
        MainCamera.enabled = !MainCamera.enabled;
        FrontCamera.enabled = !MainCamera.enabled;
    }
}
