using UnityEngine;

/// <summary>
/// Spins this object about its local Z axis at 100 degrees per second, independent of frame rate.
/// </summary>
public class Rotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(Vector3.forward * Time.deltaTime * 100); 
    }
}
