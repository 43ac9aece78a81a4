using UnityEngine;

/// <summary>
/// Turns its object about its up axis, in degrees per second.
/// </summary>
public class dollRotater : MonoBehaviour
{
    public float speed = 45f;

    private void Update()
    {
        transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
