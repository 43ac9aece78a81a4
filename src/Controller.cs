using com.ootii.Actors.AnimationControllers;
using com.ootii.MotionControllerPacks;
using UnityEngine;

/// <summary>
/// On the archer: tells the level about each arrow the bow releases.
/// </summary>
public class Controller : MonoBehaviour
{
    public static bool allowThrowArrow;

    private void Start()
    {
        GetComponent<MotionController>().GetMotion<Bow_BasicAttacks>(false).OnReleaseProjectile += OnReleaseProjectile;
    }

    private void OnReleaseProjectile(int layer, MotionControllerMotion motion)
    {
        // The new arrow may score again.
        TargetImpact.collisionDone = false;
        GameManager.Instance.ArrowFired();
    }
}
