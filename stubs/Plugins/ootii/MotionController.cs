// Stand-in for the Motion Controller framework's controller, layers and motion base, written from
// the game's bow motion. Each Update copies the animator's state into each layer, keeps or ends
// the active motion by TestUpdate, updates it and turns the actor by its rotation, or starts the
// first motion by priority whose TestActivate is true.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.ootii.Cameras;
using com.ootii.Input;
using com.ootii.Messages;

namespace com.ootii.Actors.AnimationControllers
{
    public delegate void MotionDelegate(int rLayer, MotionControllerMotion rMotion);

    [AttributeUsage(AttributeTargets.Class)]
    public class MotionNameAttribute : Attribute
    {
        public MotionNameAttribute(string rName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class MotionDescriptionAttribute : Attribute
    {
        public MotionDescriptionAttribute(string rDescription)
        {
        }
    }

    public class MotionState
    {
        public Vector3 InputForward;
        public float InputX;
    }

    public class MotionControllerLayer
    {
        public List<MotionControllerMotion> Motions = new List<MotionControllerMotion>();
        public MotionControllerMotion ActiveMotion;
        public int _AnimatorLayerIndex;
        public int _AnimatorStateID;
        public float _AnimatorStateNormalizedTime;
        public int _AnimatorTransitionID;
        public float _AnimatorTransitionNormalizedTime;

        public int AnimatorLayerIndex
        {
            get { return _AnimatorLayerIndex; }
        }
    }

    public class MotionController : MonoBehaviour
    {
        public int Stance;
        public IInputSource _InputSource;
        public Transform _CameraTransform;
        public BaseCameraRig CameraRig;
        public MotionState State = new MotionState();
        public List<MotionControllerLayer> MotionLayers = new List<MotionControllerLayer>();
        public Transform _Transform;
        public Animator Animator;
        private ActorController mActorController;

        void Awake()
        {
            _Transform = transform;
            Animator = GetComponent<Animator>();
            mActorController = GetComponent<ActorController>();
            foreach (MotionControllerLayer lLayer in MotionLayers)
            {
                foreach (MotionControllerMotion lMotion in lLayer.Motions)
                {
                    lMotion.mMotionController = this;
                    lMotion.mMotionLayer = lLayer;
                    lMotion.mActorController = mActorController;
                    lMotion.Awake();
                    lMotion.LoadAnimatorData();
                }
            }
        }

        void Update()
        {
            foreach (MotionControllerLayer lLayer in MotionLayers)
            {
                AnimatorStateInfo lState = Animator.GetCurrentAnimatorStateInfo(lLayer._AnimatorLayerIndex);
                AnimatorTransitionInfo lTransition = Animator.GetAnimatorTransitionInfo(lLayer._AnimatorLayerIndex);
                lLayer._AnimatorStateID = lState.fullPathHash;
                lLayer._AnimatorStateNormalizedTime = lState.normalizedTime;
                lLayer._AnimatorTransitionID = lTransition.fullPathHash;
                lLayer._AnimatorTransitionNormalizedTime = lTransition.normalizedTime;

                MotionControllerMotion lMotion = lLayer.ActiveMotion;
                if (lMotion != null)
                {
                    if (!lMotion.mIsAnimatorActive && lMotion.IsInMotionState) { lMotion.mIsAnimatorActive = true; }
                    if (!lMotion.TestUpdate())
                    {
                        lMotion.Deactivate();
                        continue;
                    }
                    // Update always gets update index 0 and UpdateRootMotion is never called in
                    // this stub, whereas the Motion Controller also passes the animator's root
                    // motion to each active motion through UpdateRootMotion.
                    lMotion.Update(Time.deltaTime, 0);
                    lMotion.mAge += Time.deltaTime;
                    if (mActorController != null) { mActorController.Yaw = mActorController.Yaw * lMotion.mRotation; }
                }
                else
                {
                    // Candidates are tested only while the layer has no active motion, and
                    // TestInterruption is never called here, whereas the Motion Controller also
                    // lets a higher-priority motion whose TestActivate passes take over from the
                    // active one.
                    foreach (MotionControllerMotion lCandidate in lLayer.Motions.OrderByDescending(m => m._Priority))
                    {
                        if (lCandidate.TestActivate())
                        {
                            ActivateMotion(lCandidate, 0);
                            break;
                        }
                    }
                }
            }
        }

        public T GetMotion<T>(bool rActiveOnly) where T : MotionControllerMotion
        {
            foreach (MotionControllerLayer lLayer in MotionLayers)
            {
                foreach (MotionControllerMotion lMotion in lLayer.Motions)
                {
                    if (lMotion is T lFound && (!rActiveOnly || lMotion.mIsActive)) { return lFound; }
                }
            }
            return null;
        }

        public void ActivateMotion(MotionControllerMotion rMotion, int rParameter)
        {
            MotionControllerLayer lLayer = rMotion.mMotionLayer;
            MotionControllerMotion lPrevious = lLayer.ActiveMotion;
            if (lPrevious != null) { lPrevious.Deactivate(); }
            if (rMotion.Activate(lPrevious)) { lLayer.ActiveMotion = rMotion; }
        }

        public void SetAnimatorMotionPhase(int rLayerIndex, int rPhase, bool rAutoClear)
        {
            SetAnimatorMotionPhase(rLayerIndex, rPhase, 0, rAutoClear);
        }

        public void SetAnimatorMotionPhase(int rLayerIndex, int rPhase, int rParameter, bool rAutoClear)
        {
            Animator.SetInteger("L" + rLayerIndex + "MotionPhase", rPhase);
            SetAnimatorMotionParameter(rLayerIndex, rParameter);
        }

        public void SetAnimatorMotionParameter(int rLayerIndex, int rParameter)
        {
            Animator.SetInteger("L" + rLayerIndex + "MotionParameter", rParameter);
        }

        public int AddAnimatorName(string rName)
        {
            return Animator.StringToHash(rName);
        }
    }

    public class MotionControllerMotion
    {
        public string _Pack;
        public int _Category;
        public float _Priority;
        public string _ActionAlias;

        protected internal MotionController mMotionController;
        protected internal MotionControllerLayer mMotionLayer;
        protected internal ActorController mActorController;
        protected internal bool mIsStartable = true;
        protected internal bool mIsAnimatorActive;
        protected internal bool mIsActive;
        protected internal float mAge;
        protected internal Quaternion mRotation = Quaternion.identity;

        public MotionControllerMotion()
        {
        }

        public MotionControllerMotion(MotionController rController)
        {
            mMotionController = rController;
        }

        public virtual bool HasAutoGeneratedCode
        {
            get { return false; }
        }

        public virtual bool IsInMotionState
        {
            get { return false; }
        }

        public virtual void Awake()
        {
        }

        public virtual void LoadAnimatorData()
        {
        }

        public virtual bool TestActivate()
        {
            return false;
        }

        public virtual bool TestUpdate()
        {
            return true;
        }

        public virtual bool TestInterruption(MotionControllerMotion rMotion)
        {
            return true;
        }

        public virtual bool Activate(MotionControllerMotion rPrevMotion)
        {
            mIsActive = true;
            mIsAnimatorActive = false;
            mAge = 0f;
            return true;
        }

        public virtual void Deactivate()
        {
            mIsActive = false;
            if (mMotionLayer.ActiveMotion == this) { mMotionLayer.ActiveMotion = null; }
        }

        public virtual void Update(float rDeltaTime, int rUpdateIndex)
        {
        }

        public virtual void UpdateRootMotion(float rDeltaTime, int rUpdateIndex, ref Vector3 rMovement, ref Quaternion rRotation)
        {
        }

        public virtual void OnMessageReceived(IMessage rMessage)
        {
        }

        public virtual bool IsMotionState(int rStateID)
        {
            return false;
        }

        public virtual bool IsMotionState(int rStateID, int rTransitionID)
        {
            return false;
        }
    }
}
