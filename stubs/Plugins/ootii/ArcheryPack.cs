// Stand-in for the Motion Controller's Archery Pack pieces around the game's bow motion: the pack
// name, the bow motions it refers to and the bow itself, which nocks an arrow made from a Resources
// path, pulls it and releases it with a velocity along its forward.
using UnityEngine;
using com.ootii.Actors.AnimationControllers;
using com.ootii.Actors.Combat;

namespace com.ootii.MotionControllerPacks
{
    public static class ArcheryPackDefinition
    {
        public const string PackName = "Archery";
    }

    public class Bow_MotionBase : MotionControllerMotion
    {
        public Bow_MotionBase()
        {
        }

        public Bow_MotionBase(MotionController rController) : base(rController)
        {
        }
    }

    public class Bow_WalkRunTarget : Bow_MotionBase
    {
        public float OverDrawPercent;
        public BowCore Bow;
    }

    public class Bow_Dodge : Bow_MotionBase
    {
    }

    public class BowCore : MonoBehaviour, IWeaponCore
    {
        /// <summary>Speed of a released arrow at no overdraw.</summary>
        public float _ReleaseSpeed = 40f;

        private GameObject mProjectile;

        public GameObject Projectile
        {
            get { return mProjectile; }
        }

        /// <summary>Nocks the arrow: it rests on the bow until released.</summary>
        public void SetProjectile(GameObject rProjectile)
        {
            mProjectile = rProjectile;
            mProjectile.transform.parent = transform;
            mProjectile.GetComponent<Rigidbody>().isKinematic = true;
        }

        public void CreateProjectile(string rResourcePath)
        {
            SetProjectile((GameObject)Instantiate(Resources.Load(rResourcePath), transform.position, transform.rotation, transform));
        }

        /// <summary>The hand holding the nock draws the arrow back with the string.</summary>
        public void PullBow(Vector3 rPullerPosition, float rDistance)
        {
            if (mProjectile != null) { mProjectile.transform.position = rPullerPosition; }
        }

        public void ResetBow()
        {
        }

        public void DestroyProjectile()
        {
            Destroy(mProjectile);
            mProjectile = null;
        }

        public void ReleaseProjectile(float rPower, Vector3 rPosition, Quaternion rRotation)
        {
            ReleaseProjectileDelay(rPower, rPosition, rRotation);
        }

        public void ReleaseProjectileDelay(float rPower, Vector3 rPosition, Quaternion rRotation)
        {
            mProjectile.transform.position = rPosition;
            mProjectile.transform.rotation = rRotation;
            ReleaseProjectileDelay(rPower);
        }

        public void ReleaseProjectileDelay(float rPower)
        {
            Transform lArrow = mProjectile.transform;
            lArrow.parent = null;
            Rigidbody lBody = mProjectile.GetComponent<Rigidbody>();
            lBody.isKinematic = false;
            lBody.velocity = lArrow.forward * (_ReleaseSpeed * (1f + rPower));
            mProjectile = null;
        }
    }
}
