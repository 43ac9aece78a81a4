using UnityEngine;

public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Shared static fire flag.
    /// </summary>
    public static bool fire = false;

    // Update is called once per frame
    private void Update()
    {
    }
}
