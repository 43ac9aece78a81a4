using UnityEngine;

public class arrowRotaion : MonoBehaviour
{
    /// <summary>
    /// Shared flag for aiming the arrow; the level turns it off on every hit and result.
    /// </summary>
    public static bool AllowRotation;
}
