using System;
using UnityEngine;
using com.ootii.Actors;
using com.ootii.Actors.Combat;
using com.ootii.Actors.Inventory;
using com.ootii.Actors.LifeCores;
using com.ootii.Actors.AnimationControllers;
using com.ootii.Cameras;
using com.ootii.Game;
using com.ootii.Geometry;
using com.ootii.Helpers;
using com.ootii.Messages;
using com.ootii.Timing;

namespace com.ootii.MotionControllerPacks
{
    /// <summary>
    /// Standard bow motion that allows us to shoot arrows
    /// </summary>
    [MotionName("Bow - Basic Attack")]
    [MotionDescription("Standard attack while bow is in hand.")]
    public class Bow_BasicAttacks : Bow_MotionBase
    {
        /// <summary>
        /// Unknown phase and the combat system initiating an attack
        /// </summary>
        public const int PHASE_UNKNOWN = 0;

        /// <summary>
        /// Indicates we're starting the attack
        /// </summary>
        public const int PHASE_START = 28980;

        /// <summary>
        /// Indicates we've released the arrow
        /// </summary>
        public const int PHASE_RELEASE = 28985;

        /// <summary>
        /// Game object that stores the default inventory
        /// </summary>
        public GameObject _InventorySourceOwner = null;

        /// <summary>
        /// Defines the source of the inventory items based on the interface
        /// </summary>
        [NonSerialized]
        protected IInventorySource mInventorySource = null;

        /// <summary>
        /// Name of the equip slot this weapon is assigned to
        /// </summary>
        public string _EquipSlotID = "LEFT_HAND";

        /// <summary>
        /// ID of the slot where we should store the arrow while we ready it
        /// </summary>
        public string _ArrowReadySlotID = "READY_PROJECTILE";

        /// <summary>
        /// Resource path used for creating the arrow
        /// </summary>
        public string _ArrowResourcePath = string.Empty;

        /// <summary>
        /// When aiming, the camera handles the rotation. But, there are times when we just want character
        /// to rotate instead of the camera (perhaps an on-rails game).
        /// </summary>
        public bool _RotateWithInput = true;
        public bool _RotateWithCamera = false;
        /// <summary>
        /// Degrees per second.
        /// </summary>
        public float _RotationSpeed = 270f;

        /// <summary>
        /// Determines if the player is allowed to aim with the bow
        /// </summary>
        protected string _AimActionAlias = "Camera Aim";

        /// <summary>
        /// Determines how much we want our fire point to aim to the left or right
        /// </summary>
        public float _HorizontalAimAngle = -4f;

        /// <summary>
        /// Determines how much we want our fire point to aim up or down
        /// </summary>
        public float _VerticalAimAngle = -6f;

        /// <summary>
        /// Additional amount to aim where we're currently facing and not the trigger angle
        /// </summary>
        public float _FastHorizontalAimAngle = 0f;

        /// <summary>
        /// Additional amount to aim where we're currently facing and not the trigger angle
        /// </summary>
        public float _FastVerticalAimAngle = 0f;

        /// <summary>
        /// Determines if we want the crosshair to be managed to show that we're active
        /// </summary>
        public bool _ManageCrosshair = true;

        /// <summary>
        /// Determines if we want the bow to relase from the camera instead of off the weapon
        /// </summary>
        public bool _ReleaseFromCamera = false;

        /// <summary>
        /// Delta distance where we'd like to release the projectile
        /// </summary>
        public float _ReleaseDistance = 3f;

        /// <summary>
        /// Determines when the projectile should release
        /// </summary>
        public float _ReleaseTime = 0.2f;

        /// <summary>
        /// Determines how much power we're using to release the bow. This is a derivative
        /// of how much strength our character has.
        /// </summary>
        public float _DrawPower = 1200f;

        /// <summary>
        /// Determines if the arrow has been released or not
        /// </summary>
        protected bool mIsReleased = false;

        /// <summary>
        /// Delegate called when we release the projectile from the weapon
        /// </summary>
        [NonSerialized]
        public MotionDelegate OnReleaseProjectile = null;

        /// <summary>
        /// Transform used for pulling our string
        /// </summary>
        protected Transform mPuller = null;

        /// <summary>
        /// Stores the bow we're aiming at
        /// </summary>
        protected BowCore mBow = null;

        /// <summary>
        /// Stores if we're aiming or not
        /// </summary>
        protected bool mIsAiming = false;

        /// <summary>
        /// Determines if we're aiming in the same direction as the character or not
        /// </summary>
        protected bool mIsLinked = false;

        /// <summary>
        /// Links the character and camera rotations
        /// </summary>
        protected bool mLinkRotation = false;

        /// <summary>
        /// Stores the amount of power we have stored away
        /// </summary>
        protected float mOverdrawPercent = 0f;

        /// <summary>
        /// Determines if we're using the camera update for rotations
        /// </summary>
        protected bool mUseCameraUpdate = false;

        /// <summary>
        /// Input forward stored when the motion updates
        /// </summary>
        protected Vector3 mStoredInputForward = Vector3.forward;

        /// <summary>
        /// Number of degrees to rotate in 1 update tick when updating at 60 fps.
        /// </summary>
        protected float mDegreesPer60FPSTick = 1f;

        /// <summary>
        /// Forward direction we want the character to rotate to
        /// </summary>
        protected Vector3 mTargetForward = Vector3.zero;

        /// <summary>
        /// Final yaw applied to the camera
        /// </summary>
        protected float mYaw = 0f;

        /// <summary>
        /// Target yaw for the camera (so we can transition well from it)
        /// </summary>
        protected float mYawTarget = 0f;

        /// <summary>
        /// Velocity at which the aim is changing (if smoothing)
        /// </summary>
        protected float mYawVelocity = 0f;

        /// <summary>
        /// Cached hashes used to identify animator states and transitions
        /// for the motion layer we're assigned to
        /// </summary>
        public int STATE_Empty = -1;
        /// <summary>
        /// All hashes stay -1 until LoadAnimatorData runs.
        /// </summary>
        public int STATE_standing_idle_01 = -1;
        public int STATE_standing_draw_arrow = -1;
        public int STATE_standing_aim_recoil = -1;
        public int STATE_Aim_idle_Exit = -1;
        public int STATE_Aim_idle = -1;
        public int STATE_Aim_Draw = -1;
        public int STATE_Overdraw_idle = -1;


        public int TRANS_AnyState_standing_draw_arrow = -1;
        public int TRANS_EntryState_standing_draw_arrow = -1;
        public int TRANS_AnyState_Aim_idle = -1;
        public int TRANS_EntryState_Aim_idle = -1;
        public int TRANS_AnyState_Overdraw_idle = -1;
        public int TRANS_EntryState_Overdraw_idle = -1;
        public int TRANS_standing_draw_arrow_standing_aim_recoil = -1;
        public int TRANS_standing_aim_recoil_standing_idle_01 = -1;
        public int TRANS_standing_aim_recoil_Aim_Draw = -1;
        public int TRANS_Aim_idle_standing_aim_recoil = -1;
        public int TRANS_Aim_Draw_Aim_idle_Exit = -1;
        public int TRANS_Overdraw_idle_standing_aim_recoil = -1;

        /// <summary>
        /// Game object that stores the default inventory
        /// </summary>
        public GameObject InventorySourceOwner
        {
            get { return _InventorySourceOwner; }
            set { _InventorySourceOwner = value; }
        }

        /// <summary>
        /// Determines the source of items for our character
        /// </summary>
        public IInventorySource InventorySource
        {
            get { return mInventorySource; }
            set { mInventorySource = value; }
        }

        /// <summary>
        /// Name of the equip slot this weapon is assigned to (ie RIGHT_HAND).
        /// </summary>
        public string EquipSlotID
        {
            get { return _EquipSlotID; }
            set { _EquipSlotID = value; }
        }

        /// <summary>
        /// ID of the slot where we should find and put our arrow
        /// </summary>
        public string ArrowReadySlotID
        {
            get { return _ArrowReadySlotID; }
            set { _ArrowReadySlotID = value; }
        }

        /// <summary>
        /// On-demand resource path
        /// </summary>
        public string ArrowResourcePath
        {
            get { return _ArrowResourcePath; }
            set { _ArrowResourcePath = value; }
        }

        /// <summary>
        /// Determines which action we use when aiming the bow.
        /// </summary>
        public string AimActionAlias
        {
            get { return _AimActionAlias; }
            set { _AimActionAlias = value; }
        }

        /// <summary>
        /// When aiming, the camera handles the rotation. But, there are times when we just want character
        /// to rotate instead of the camera (perhaps an on-rails game).
        /// </summary>
        public bool RotateWithInput
        {
            get { return _RotateWithInput; }
            set { _RotateWithInput = value; }
        }

        /// <summary>
        /// When aiming, the camera handles the rotation. When targeting and not aiming
        /// we may actually want the player to rotate to the camera. If this is the case,
        /// even though we're not aiming, we'll still rotate to the camera.
        /// </summary>
        public bool RotateWithCamera
        {
            get { return _RotateWithCamera; }
            set { _RotateWithCamera = value; }
        }

        /// <summary>
        /// When aiming, the degrees per second that the character will rotate to lock onto the target.
        /// </summary>
        public float RotationSpeed
        {
            get { return _RotationSpeed; }

            set
            {
                _RotationSpeed = value;
                // Kept in step with the speed: 270 degrees per second is 4.5 degrees per 60 FPS
                // tick.
                mDegreesPer60FPSTick = _RotationSpeed / 60f;
            }
        }

        /// <summary>
        /// Determines how much we want our fire point to aim to the left or right
        /// </summary>
        public float HorizontalAimAngle
        {
            get { return _HorizontalAimAngle; }
            set { _HorizontalAimAngle = value; }
        }

        /// <summary>
        /// Determines how much we want our fire point to aim up or down
        /// </summary>
        public float VerticalAimAngle
        {
            get { return _VerticalAimAngle; }
            set { _VerticalAimAngle = value; }
        }

        /// <summary>
        /// Additional amount to aim where we're currently facing and not the trigger angle
        /// </summary>
        public float FastHorizontalAimAngle
        {
            get { return _FastHorizontalAimAngle; }
            set { _FastHorizontalAimAngle = value; }
        }

        /// <summary>
        /// Additional amount to aim where we're currently facing and not the trigger angle
        /// </summary>
        public float FastVerticalAimAngle
        {
            get { return _FastVerticalAimAngle; }
            set { _FastVerticalAimAngle = value; }
        }

        /// <summary>
        /// Determines if we want the crosshair to be managed to show that we're active
        /// </summary>
        public bool ManageCrosshair
        {
            get { return _ManageCrosshair; }
            set { _ManageCrosshair = value; }
        }

        /// <summary>
        /// Determines if we want the bow to relase from the camera instead of off the weapon
        /// </summary>
        public bool ReleaseFromCamera
        {
            get { return _ReleaseFromCamera; }
            set { _ReleaseFromCamera = value; }
        }

        /// <summary>
        /// Delta distance where we'd like to release the projectile
        /// </summary>
        public float ReleaseDistance
        {
            get { return _ReleaseDistance; }
            set { _ReleaseDistance = value; }
        }

        /// <summary>
        /// Determines when the projectile should release
        /// </summary>
        public float ReleaseTime
        {
            get { return _ReleaseTime; }
            set { _ReleaseTime = value; }
        }

        /// <summary>
        /// Determines how much power we're using to release the bow over the amount we're drawing it to
        /// </summary>
        public float DrawPower
        {
            get { return _DrawPower; }
            set { _DrawPower = value; }
        }

        /// <summary>
        /// Determines if the arrow has been released
        /// </summary>
        public bool IsReleased
        {
            get { return mIsReleased; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Bow_BasicAttacks()
            : base()
        {
            _Pack = ArcheryPackDefinition.PackName;

            // Category, priority and action alias set identically in both constructors.
            _Category = 200;
            _Priority = 15;
            _ActionAlias = "Combat Attack";
        }

        /// <summary>
        /// Constructor for the motion
        /// </summary>
        /// <param name="rController">MotionController this motion belongs to</param>
        public Bow_BasicAttacks(MotionController rController)
            : base(rController)
        {
            _Pack = ArcheryPackDefinition.PackName;

            _Category = 200;
            _Priority = 15;
            _ActionAlias = "Combat Attack";
        }

        /// <summary>
        /// Called to initialize the motion
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            // Recomputed here because the serialized field bypasses the property setter.
            mDegreesPer60FPSTick = _RotationSpeed / 60f;

            // An explicit owner is tried first; otherwise the controller's own object is searched
            // and recorded as the owner when it has an inventory.
            if (_InventorySourceOwner != null)
            {
                mInventorySource = InterfaceHelper.GetComponent<IInventorySource>(_InventorySourceOwner);
            }

            if (mInventorySource == null)
            {
                if (mMotionController != null)
                {
                    mInventorySource = InterfaceHelper.GetComponent<IInventorySource>(mMotionController.gameObject);
                    if (mInventorySource != null) { _InventorySourceOwner = mMotionController.gameObject; }
                }
            }

            if (mPuller == null)
            {
                if (mMotionController.Animator != null)
                {
                    // The right index fingertip pulls the string; the right hand is the fallback
                    // for rigs without finger bones.
                    mPuller = mMotionController.Animator.GetBoneTransform(HumanBodyBones.RightIndexDistal);
                    if (mPuller == null) { mPuller = mMotionController.Animator.GetBoneTransform(HumanBodyBones.RightHand); }
                }
            }
        }

        /// <summary>
        /// Tests if this motion should be started. However, the motion
        /// isn't actually started. 
        /// </summary>
        /// <returns></returns>
        public override bool TestActivate()
        {
            // Stance 10 is required here, in TestUpdate and in OnMessageReceived; all three must
            // stay the same value.
            if (!mIsStartable) { return false; }
            
            // We need our character grounded
            if (!mActorController.IsGrounded) { return false; }
            
            // Make sure we're in the expected stance
            if (mMotionController.Stance != 10) { return false; }

            if (mMotionController._InputSource != null)
            {
                // Firing rule: when aiming, or when aim and attack share one alias, the shot
                // starts on release of the attack button; otherwise it starts on press.
                mIsAiming = mMotionController._InputSource.IsPressed(_AimActionAlias);

                // This allows us to aim by holding the attack button
                if (!mIsAiming && _AimActionAlias == _ActionAlias && mMotionController._InputSource.IsJustReleased(_ActionAlias))
                {
                    if (mMotionLayer.ActiveMotion is Bow_WalkRunTarget)
                    {
                        Bow_WalkRunTarget lMotion = (Bow_WalkRunTarget)mMotionLayer.ActiveMotion;
                        if (lMotion.OverDrawPercent > 0.1f) { mIsAiming = true; }
                    }
                    else if (mMotionLayer.ActiveMotion == null)
                    {
                        Bow_WalkRunTarget lMotion = mMotionController.GetMotion<Bow_WalkRunTarget>(false);
                        if (lMotion != null)
                        {
                            if (lMotion.OverDrawPercent > 0.1f) { mIsAiming = true; }
                        }
                    }
                }

                if (mIsAiming || _AimActionAlias == _ActionAlias)
                {
                    if (mMotionController._InputSource.IsJustReleased(_ActionAlias)) { return true; }
                }
                else if (mMotionController._InputSource.IsJustPressed(_ActionAlias))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests if the motion should continue once it has already started
        /// 
        /// NOTE:
        /// This function is not called on the constructor motion.
        /// </summary>
        /// <returns>Determines if the motion should continue</returns>
        public override bool TestUpdate()
        {
            if (mIsAnimatorActive)
            {
                if (mMotionController.Stance != 10) { return false; }
                // Outside its own states and transitions the motion has been replaced, so it
                // stops.
                if (!IsInMotionState) { return false; }

                // Once we enter our ready draw and idle states (but not the transitions out),
                // we can just exit.
                if (mMotionLayer._AnimatorStateID == STATE_standing_idle_01 || mMotionLayer._AnimatorStateID == STATE_Aim_idle_Exit)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Tests if the motion is stoppable via a call to MotionController.TryInturruptMotion(). For
        /// interruptable motions, care must be taken to ensure nulls are handled.
        /// 
        /// NOTE:
        /// This function is not called on the constructor motion.
        /// </summary>
        /// <param name="rMotion">Motion that is considering interrupting us</param>
        /// <returns>TRUE if it can be interrupted, FALSE if not</returns>
        public override bool TestInterruption(MotionControllerMotion rMotion)
        {
            // A dodge cannot cut a shot short; any other motion can.
            if (rMotion is Bow_Dodge) { return false; }

            return true;
        }

        /// <summary>
        /// Called to start the specific motion usually through the MotionController
        /// </summary>
        /// <param name="rPrevMotion">Motion this motion is transitioning from</param>
        public override bool Activate(MotionControllerMotion rPrevMotion)
        {
            mBow = null;
            mIsReleased = false;
            mLinkRotation = false;
            mOverdrawPercent = 0f;

            // Phase sent to the animator: 0 for a quick shot, 1 for an aimed shot, 2 for an aimed
            // shot with more than 50% overdraw.
            int lPhase = mIsAiming ? 1 : 0;

            // Yaw smoothing restarts from zero each activation so input from a previous shot does
            // not carry over.
            mYaw = 0f;
            mYawTarget = 0f;
            mYawVelocity = 0f;

            // Find the transform that pulls the string
            if (mPuller == null)
            {
                if (mMotionController.Animator != null)
                {
                    mPuller = mMotionController.Animator.GetBoneTransform(HumanBodyBones.RightIndexDistal);
                    if (mPuller == null) { mPuller = mMotionController.Animator.GetBoneTransform(HumanBodyBones.RightHand); }
                }
            }

            // The camera forward at activation becomes the facing target for quick, non-aimed
            // shots.
            mStoredInputForward = mMotionController.State.InputForward;

            if (mMotionController._CameraTransform != null)
            {
                mTargetForward = mMotionController._CameraTransform.forward;
            }

            FindWeapon();

            // Aimed shots inherit the bow and overdraw already built up by the walk-run target
            // motion, so the draw is not restarted.
            if (mIsAiming && rPrevMotion is Bow_WalkRunTarget)
            {
                Bow_WalkRunTarget lBowMotion = (Bow_WalkRunTarget)rPrevMotion;
                mBow = lBowMotion.Bow;
                mOverdrawPercent = lBowMotion.OverDrawPercent;

                if (mOverdrawPercent > 0.5f) { lPhase = 2; }

                if (_ManageCrosshair && TargetingReticle.Instance != null)
                {
                }

                if (mMotionController.CameraRig is BaseCameraRig)
                {
                    ((BaseCameraRig)mMotionController.CameraRig).OnPostLateUpdate -= OnCameraUpdated;
                    ((BaseCameraRig)mMotionController.CameraRig).OnPostLateUpdate += OnCameraUpdated;
                }
            }

            // Starting aimed means the string is already fully back, so it is pulled to the full 7
            // at once.
            if (mIsAiming && mBow != null && mPuller != null)
            {
                mBow.PullBow(mPuller.position, 7f);
            }

            // We're going to attack this frame, so update
            IActorCore lActorCore = this.mMotionController.gameObject.GetComponent<ActorCore>();
            if (lActorCore != null)
            {
                // Pooled message: released straight after sending, so nothing may keep a reference
                // to it past this block.
                CombatMessage lMessage = CombatMessage.Allocate();
                lMessage.ID = CombatMessage.MSG_ATTACKER_PRE_ATTACK;
                lMessage.Attacker = this.mMotionController.gameObject;
                lActorCore.SendMessage(lMessage);
                CombatMessage.Release(lMessage);
            }

            // Send a message to start the animation
            mMotionController.SetAnimatorMotionPhase(mMotionLayer._AnimatorLayerIndex, PHASE_START, lPhase, true);

            return base.Activate(rPrevMotion);
        }

        /// <summary>
        /// Called to end the specific motion usually through the MotionController
        /// </summary>
        public override void Deactivate()
        {
            if (_ManageCrosshair && TargetingReticle.Instance != null)
            {
                TargetingReticle.IsVisible = false;
            }

            if (mBow != null)
            {
                mBow.ResetBow();

                // The nocked arrow is destroyed only when the aim input is up or there is no input
                // source; if aim is still held, the arrow stays on the bow.
                if (mMotionController._InputSource == null || mMotionController._InputSource.IsReleased(_AimActionAlias))
                {
                    mBow.DestroyProjectile();
                }
            }

            if (mMotionController.CameraRig is BaseCameraRig)
            {
                if (mMotionController._InputSource != null && mMotionController._InputSource.IsReleased(_AimActionAlias))
                {
                }

                ((BaseCameraRig)mMotionController.CameraRig).OnPostLateUpdate -= OnCameraUpdated;
            }

            // Clears the aim parameter set during the recoil so the next activation starts from 0.
            mMotionController.SetAnimatorMotionParameter(mMotionLayer.AnimatorLayerIndex, 0);

            base.Deactivate();
        }

        /// <summary>
        /// Allows the inherited motion to adjust the root motion
        /// </summary>
        /// <param name="rDeltaTime">Time since the last frame</param>
        /// <param name="rUpdateIndex">Index of the update within the full Move call.</param>
        /// <param name="rMovement">Reference to the movement to apply.</param>
        /// <param name="rRotation">Reference to the rotation to apply.</param>
        public override void UpdateRootMotion(float rDeltaTime, int rUpdateIndex, ref Vector3 rMovement, ref Quaternion rRotation)
        {
            // The character holds its position while shooting; root motion translation is
            // discarded and only rotation is kept.
            rMovement = Vector3.zero;
        }

        /// <summary>
        /// Update the specific motion
        /// </summary>
        /// <param name="rDeltaTime">Time since the last update</param>
        /// <param name="rUpdateIndex">Index of the update cycle the motion is being run through.
        /// For instance, if the controller is set to run the update 3 times, this value will be 0, 1 and 2 respectively to
        /// let you know which update we're on</param>
        public override void Update(float rDeltaTime, int rUpdateIndex)
        {
            // Rotation is rebuilt every update; only RotateToTarget or RotateUsingInput set it,
            // otherwise the character does not turn.
            mRotation = Quaternion.identity;
            mUseCameraUpdate = false;

            mStoredInputForward = mMotionController.State.InputForward;
            // Eases the upper-body bend in over the first second of the motion: an age of 0.25
            // seconds bends 25%.
            float lIKWeight = Mathf.Clamp01(mAge / 1f);

            if (mMotionController._InputSource == null)
            {
                if (mMotionLayer._AnimatorStateID == STATE_standing_draw_arrow)
                {
                    if (mBow == null)
                    {
                        Deactivate();
                        return;
                    }

                    // Ramps from 0 to 1 while the draw state runs from 70% to 90% of its length;
                    // at 0.8 normalized time it gives 0.5, so the string is pulled 3.5 of the full
                    // 7. Nothing happens before 70%, so the arrow is only created once the draw
                    // passes that point.
                    float lPhase = Mathf.Clamp01((mMotionLayer._AnimatorStateNormalizedTime - 0.7f) / 0.2f);
                    if (lPhase > 0f)
                    {
                        if (mBow.Projectile == null)
                        {
                            CreateProjectile();
                        }

                        mBow.PullBow(mPuller.position, lPhase * 7f);
                    }

                    // Without an input source the release phase is sent on every draw update, so
                    // the shot fires without waiting for a button.
                    mMotionController.SetAnimatorMotionPhase(mMotionLayer._AnimatorLayerIndex, PHASE_RELEASE, true);
                }
            }
            else
            {
                int lDrawPhase = mIsAiming ? 1 : 0;

                if (mMotionLayer._AnimatorStateID == STATE_standing_draw_arrow)
                {
                    // With an input source and no bow there is nothing to draw, so the motion ends
                    // at once.
                    if (mBow == null)
                    {
                        Deactivate();
                        return;
                    }

                    // Same 70%–90% ramp as the other draw branches; 7 is the full pull, matching
                    // the pull used in Activate when starting already aimed.
                    float lPhase = Mathf.Clamp01((mMotionLayer._AnimatorStateNormalizedTime - 0.7f) / 0.2f);
                    if (lPhase > 0f)
                    {
                        if (mBow.Projectile == null)
                        {
                            CreateProjectile();
                        }

                        mBow.PullBow(mPuller.position, lPhase * 7f);
                    }

                    mMotionController.SetAnimatorMotionPhase(mMotionLayer._AnimatorLayerIndex, PHASE_RELEASE, 0, true);
                }
                else if (mMotionLayer._AnimatorStateID == STATE_Aim_idle ||
                         mMotionLayer._AnimatorStateID == STATE_Overdraw_idle ||
                         mMotionLayer._AnimatorTransitionID == TRANS_AnyState_Aim_idle ||
                         mMotionLayer._AnimatorTransitionID == TRANS_AnyState_Overdraw_idle)
                {
                    // From either aim idle, letting go of the attack button fires; overdraw above
                    // 50% picks the overdraw release.
                    if (mMotionController._InputSource.IsReleased(_ActionAlias))
                    {
                        if (mIsAiming && mOverdrawPercent > 0.5f) { lDrawPhase = 2; }
                        mMotionController.SetAnimatorMotionPhase(mMotionLayer._AnimatorLayerIndex, PHASE_RELEASE, lDrawPhase, true);
                    }
                }
                else if (mMotionLayer._AnimatorTransitionID == TRANS_standing_aim_recoil_standing_idle_01)
                {
                    // While leaving the recoil for idle without aiming, the bend fades out with
                    // the transition, reaching 0 at its end.
                    if (!mIsAiming) { lIKWeight = 1f - mMotionLayer._AnimatorTransitionNormalizedTime; }
                }
                else if (mMotionLayer._AnimatorStateID == STATE_standing_aim_recoil)
                {
                    // The recoil reads the aim button each update; 1 lets the animator chain into
                    // another draw, 0 lets it return to idle.
                    bool lIsAiming = mMotionController._InputSource.IsPressed(_AimActionAlias);
                    mMotionController.SetAnimatorMotionParameter(mMotionLayer._AnimatorLayerIndex, lIsAiming ? 1 : 0);
                }
                else if (mMotionLayer._AnimatorStateID == STATE_Aim_Draw)
                {
                    if (mBow != null && mPuller != null)
                    {
                        // The re-draw after a shot uses the same 70%–90% ramp, so the next arrow
                        // only appears late in the state.
                        float lPhase = Mathf.Clamp01((mMotionLayer._AnimatorStateNormalizedTime - 0.7f) / 0.2f);
                        if (lPhase > 0f)
                        {
                            if (mBow.Projectile == null)
                            {
                                CreateProjectile();
                            }

                            mBow.PullBow(mPuller.position, lPhase * 7f);
                        }
                    }
                }
            }

            if (mIsAiming)
            {
                // Without a camera rig that raises OnPostLateUpdate, the camera handler is called
                // directly here instead.
                if (_RotateWithCamera && !(mMotionController.CameraRig is BaseCameraRig))
                {
                    OnCameraUpdated(rDeltaTime, rUpdateIndex, null);
                }

                if (!_RotateWithCamera)
                {
                    if (_RotateWithInput) { RotateUsingInput(rDeltaTime, ref mRotation); }

                    // Same fallback: the bend toward the crosshair is otherwise applied from the
                    // camera callback.
                    if (!(mMotionController.CameraRig is BaseCameraRig))
                    {
                        RotateToCrosshairIK(1f);
                    }
                }
            }
            else
            {
                // Not aiming, the character snaps toward the target five times faster than the aim
                // speed: 1350 degrees per second by default.
                RotateToTarget(mTargetForward, _RotationSpeed * 5f);
                RotateToCrosshairIK(lIKWeight);
            }

            if (!mIsReleased)
            {
                // An arrow is released once per activation, on whichever comes first: the entry
                // into Aim_idle past 10% with negative InputX, either transition from the aim
                // idles into the recoil, or the recoil state passing _ReleaseTime (0.2 means 20%
                // into the recoil).
                if ((mMotionLayer._AnimatorTransitionID == TRANS_EntryState_Aim_idle && mMotionLayer._AnimatorTransitionNormalizedTime > 0.1f && mMotionController.State.InputX < 0f) ||
                    ((mMotionLayer._AnimatorTransitionID == TRANS_Aim_idle_standing_aim_recoil ||
                      mMotionLayer._AnimatorTransitionID == TRANS_Overdraw_idle_standing_aim_recoil ||
                      (mMotionLayer._AnimatorStateID == STATE_standing_aim_recoil && mMotionLayer._AnimatorStateNormalizedTime > _ReleaseTime))))
                {
                    ReleaseProjectile();
                }
            }
        }

        /// <summary>
        /// Called for proecssing a message
        /// 
        /// NOTE:
        /// This function is not called on the constructor motion.
        /// </summary>
        /// <param name="rMessage">IMessage containing the message data</param>
        public override void OnMessageReceived(IMessage rMessage)
        {
            if (rMessage == null) { return; }

            // We can only act if we're in the expected stance
            if (mMotionController.Stance != 10) { return; }

            CombatMessage lMessage = rMessage as CombatMessage;
            if (lMessage != null)
            {
                if (lMessage.Attacker != this.mMotionController.gameObject) { return; }

                if (rMessage.ID == CombatMessage.MSG_COMBATANT_ATTACK)
                {
                    if (!mIsActive)
                    {
                        // Only started from the message when the layer is not mid-transition.
                        if (mMotionLayer._AnimatorTransitionID == 0)
                        {
                            // We rotate to the target which we know we hit
                            if (lMessage.Defender != null)
                            {
                                mTargetForward = (lMessage.Defender.transform.position - mMotionController._Transform.position).normalized;
                            }
                            else if (lMessage.HitDirection.sqrMagnitude > 0f)
                            {
                                mTargetForward = lMessage.HitDirection;
                            }
                            else
                            {
                                mTargetForward = mMotionController._Transform.forward;
                            }

                            // Mark the message as handled
                            lMessage.IsHandled = true;
                            lMessage.Recipient = this;

                            // Activate this motion
                            mMotionController.ActivateMotion(this, 0);
                        }
                    }
                }
                else if (rMessage.ID == CombatMessage.MSG_ATTACKER_ATTACKED)
                {
                }
            }
        }

        /// <summary>
        /// Rotates the character using the users input
        /// </summary>
        /// <param name="rDeltaTime"></param>
        private void RotateUsingInput(float rDeltaTime, ref Quaternion rRotation)
        {
            if (mMotionController._InputSource == null) { return; }

            float lViewDeltaX = 0f;
            float lViewSmoothX = 0.1f;

            if (mMotionController._InputSource.IsViewingActivated)
            {
                // View input is scaled by degrees per 60 FPS tick; ViewX of 1 at the default 270
                // deg/s adds 4.5 degrees to the target yaw.
                lViewDeltaX = mMotionController._InputSource.ViewX * mDegreesPer60FPSTick;
            }

            mYawTarget = mYawTarget + lViewDeltaX;

            // Yaw accumulates across updates and only the change since the last update is returned
            // as lViewDeltaX, so rRotation is a per-update delta, not an absolute heading.
            lViewDeltaX = (lViewSmoothX <= 0f ? mYawTarget : Mathf.SmoothDampAngle(mYaw, mYawTarget, ref mYawVelocity, lViewSmoothX)) - mYaw;
            mYaw = mYaw + lViewDeltaX;

            // With no change rRotation keeps the identity set at the start of Update.
            if (lViewDeltaX != 0f)
            {
                rRotation = Quaternion.Euler(0f, lViewDeltaX, 0f);
            }
        }

        /// <summary>
        /// Called to handle the camera when it updates
        /// </summary>
        /// <param name="rDeltaTime">Amount of time that has passed since the last update</param>
        /// <param name="rUpdateCount">Number of times we've updated this cycle</param>
        private void OnCameraUpdated(float rDeltaTime, int rUpdateCount, BaseCameraRig rCamera)
        {
            if (!mIsAiming) { return; }
            if (mMotionController._CameraTransform == null) { return; }

            float lDeltaAngle = mMotionController._Transform.forward.HorizontalAngleTo(mMotionController._CameraTransform.forward, mMotionController._Transform.up);

            // If we're within the threshold allowed to link rotations,
            // enable the ability once we've rotated close enough
            if (!mLinkRotation && Mathf.Abs(lDeltaAngle) <= _RotationSpeed / 60f * TimeManager.Relative60FPSDeltaTime)
            {
                mLinkRotation = true;
            }

            if (!mLinkRotation)
            {
                float lDeltaAngleAbs = Mathf.Abs(lDeltaAngle);
                float lDeltaAngleSign = Mathf.Sign(lDeltaAngle);

                // Until linked, the turn is capped at one tick's worth: 30 degrees off at 270
                // deg/s turns 4.5 degrees this update, keeping the sign of the difference.
                lDeltaAngle = lDeltaAngleSign * Mathf.Min((_RotationSpeed / 60f) * TimeManager.Relative60FPSDeltaTime, lDeltaAngleAbs);
            }

            // Apply the shift
            Quaternion lRot = Quaternion.AngleAxis(lDeltaAngle, Vector3.up);

            // Apply the shift
            mActorController.Yaw = (mActorController.Yaw * lRot);
            // The actor's rotation is rebuilt from Tilt and the new Yaw, so both stay consistent
            // with the transform.
            mActorController._Transform.rotation = mActorController.Tilt * mActorController.Yaw;

            // Update the IK
            RotateToCrosshairIK(1f);
        }

        /// <summary>
        /// We can't just set where the character is facing, so we need to rotate to it instead
        /// </summary>
        /// <param name="rTarget">Target forward vector</param>
        protected void RotateToTarget(Vector3 rTarget, float rSpeed)
        {
            Vector3 lTarget = rTarget;

            float lDeltaAngle = NumberHelper.GetHorizontalAngle(mMotionController._Transform.forward, lTarget, mMotionController._Transform.up);
            if (lDeltaAngle == 0f) { return; }

            float lDeltaAngleMultiplier = Mathf.Sign(lDeltaAngle);
            float lDeltaAngleAbs = Mathf.Abs(lDeltaAngle);

            // Degrees allowed this update scaled to frame time; clamped to the remaining angle so
            // the character never overshoots the target.
            float lDegreesPerTick = (rSpeed / 60f) * TimeManager.Relative60FPSDeltaTime;
            if (lDeltaAngleAbs <= lDegreesPerTick) { lDegreesPerTick = lDeltaAngleAbs; }

            mRotation = Quaternion.AngleAxis(lDeltaAngleMultiplier * lDegreesPerTick, mMotionController._Transform.up);
        }

        /// <summary>
        /// We need to rotate the spine and chest bones to center where the player is aiming
        /// </summary>
        /// <param name="rWeight">Weight or amount we want the rotation. This let's us ease in and out</param>
        protected void RotateToCrosshairIK(float rWeight)
        {
            // A zero weight would be a no-op rotation; skipping also avoids the bone lookups.
            if (rWeight == 0f) { return; }

            float lHorizontalAndle = 0f;
            float lVerticalAngle = 0f;

            Transform lTransform = mMotionController._Transform;
            Transform lCameraTransform = mMotionController._CameraTransform;

            Transform lSpine = mMotionController.Animator.GetBoneTransform(HumanBodyBones.Spine);
            Transform lChest = mMotionController.Animator.GetBoneTransform(HumanBodyBones.Chest);

            // Without a camera the stored target direction drives the aim.
            Vector3 lTargetForward = (lCameraTransform != null ? lCameraTransform.forward : mTargetForward);

            // Determine out total angles
            lHorizontalAndle = _HorizontalAimAngle * rWeight;
            // The vertical bend is the fixed aim offset plus the pitch between the character's
            // forward and the aim direction, measured around the character's right axis. Clamped
            // to plus or minus 45 degrees so the spine never folds past that.
            lVerticalAngle = (_VerticalAimAngle + lTransform.forward.HorizontalAngleTo(lTargetForward, lTransform.right)) * rWeight;
            lVerticalAngle = Mathf.Clamp(lVerticalAngle, -45, 45);

            // If we have both bones, apply half to each
            if (lSpine != null && lChest != null)
            {
                // With both bones present each takes half, so the total bend still equals the
                // computed angle.
                lHorizontalAndle *= 0.5f;
            }

            // If we have both bones, apply half to each
            if (lSpine != null && lChest != null)
            {
                lVerticalAngle *= 0.5f;
            }

            if (lSpine != null)
            {
                // Composed onto the bone's current rotation, so each call in a frame adds another
                // bend rather than replacing it.
                lSpine.rotation = Quaternion.AngleAxis(lHorizontalAndle, lTransform.up) * Quaternion.AngleAxis(lVerticalAngle, lTransform.right) * lSpine.rotation;
            }

            if (lChest != null)
            {
                lChest.rotation = Quaternion.AngleAxis(lHorizontalAndle, lTransform.up) * Quaternion.AngleAxis(lVerticalAngle, lTransform.right) * lChest.rotation;
            }
        }

        /// <summary>
        /// Grabs the weapon source that actually has the script
        /// </summary>
        /// <returns></returns>
        private GameObject FindWeapon()
        {
            GameObject lBow = null;

            // The combatant's secondary weapon wins; the inventory equip slot is only used when
            // that gives nothing.
            ICombatant lCombatant = this.mMotionController.gameObject.GetComponent<ICombatant>();
            if (lCombatant != null)
            {
                IWeaponCore lWeapon = lCombatant.SecondaryWeapon;
                if (lWeapon != null)
                {
                    lBow = lWeapon.gameObject;
                }
            }

            // If we haven't found it, try it a different way
            if (lBow == null && mInventorySource != null)
            {
                string lEquipSlotID = EquipSlotID;
                // An empty slot ID falls back to the left hand.
                if (lEquipSlotID.Length == 0) { lEquipSlotID = "LEFT_HAND"; }

                string lItemID = mInventorySource.GetItemID(lEquipSlotID, true);
                lBow = mInventorySource.GetItemPropertyValue<GameObject>(lItemID, "Instance");
            }

            // Get the behavior that allows us to equip items
            if (lBow != null)
            {
                BowCore lBowCore = lBow.GetComponent<BowCore>();
                if (lBowCore != null)
                {
                    mBow = lBowCore;
                    return lBow;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds or creates the arrow we're using. This allows us to move it into place or create
        /// a new object and do the same thing.
        /// </summary>
        /// <returns>String of the ID in the inventory</returns>
        private String CreateProjectile()
        {
            String lProjectileItemID = string.Empty;

            string lResourcePath = string.Empty;
            if (ArrowResourcePath.Length > 0) { lResourcePath = ArrowResourcePath; }

            // An arrow instance in the ready slot is used as is; otherwise a new arrow is created
            // from a resource path.
            if (mInventorySource != null && ArrowReadySlotID.Length > 0)
            {
                // Look for the arrow in the ready slot
                lProjectileItemID = mInventorySource.GetItemID(ArrowReadySlotID, false);

                // If we have an instance, use it
                GameObject lProjectileGO = mInventorySource.GetItemPropertyValue<GameObject>(lProjectileItemID, "Instance");
                if (lProjectileGO != null)
                {
                    this.mBow.SetProjectile(lProjectileGO);
                    return lProjectileItemID;
                }

                // Pull the path to the arrow
                if (lProjectileItemID.Length > 0) { lResourcePath = mInventorySource.GetItemPropertyValue<string>(lProjectileItemID, "Resource Path"); }
            }

            // Create the arrow using the resource path
            if (lResourcePath.Length > 0) { this.mBow.CreateProjectile(lResourcePath); }

            // Returns the ready-slot item ID, or an empty string when no inventory or ready slot
            // is used.
            return lProjectileItemID;
        }

        /// <summary>
        /// Releases the projectile from the bow
        /// </summary>
        public virtual void ReleaseProjectile()
        {
            // Set before the projectile checks, so a failed release (no arrow found or created) is
            // not retried every following frame.
            mIsReleased = true;

            if (this.mBow.Projectile == null)
            {
                CreateProjectile();
            }

            if (this.mBow.Projectile == null) { return; }

            if (mIsAiming)
            {
                // Release the projectile (using either the camera forward, or the forward of the weapon)
                if (_ReleaseFromCamera)
                {
                    // Spawn point is _ReleaseDistance ahead of the camera along its view: 3 units
                    // by default, facing where the camera looks.
                    Vector3 lTransform = mMotionController._CameraTransform.position + (mMotionController._CameraTransform.forward * _ReleaseDistance);
                    Quaternion lRotation = mMotionController._CameraTransform.rotation;
                    this.mBow.ReleaseProjectile(mOverdrawPercent, lTransform, lRotation);
                }
                else
                {
                    this.mBow.ReleaseProjectileDelay(mOverdrawPercent);
                }
            }
            else if (_FastHorizontalAimAngle != 0f || _FastVerticalAimAngle != 0f)
            {
                Vector3 lProjectilePosition = this.mBow.Projectile.transform.position;
                // The pitch is taken around the character's right axis and the yaw around its up
                // axis, both applied on top of the character's rotation.
                Quaternion lProjectileRotation = Quaternion.AngleAxis(_FastVerticalAimAngle, mMotionController._Transform.right) *
                                                 Quaternion.AngleAxis(_FastHorizontalAimAngle, mMotionController._Transform.up) *
                                                 mMotionController._Transform.rotation;

                this.mBow.ReleaseProjectileDelay(mOverdrawPercent, lProjectilePosition, lProjectileRotation);
            }
            else
            {
                this.mBow.ReleaseProjectileDelay(mOverdrawPercent);
            }

            // Raised after every release attempt that found a projectile, with the layer index and
            // this motion.
            if (OnReleaseProjectile != null) { OnReleaseProjectile(mMotionLayer._AnimatorLayerIndex, this); }
        }

        /// <summary>
        /// Determines if this motion has any animator reflection attributes that are auto-conditioned
        /// </summary>
        public override bool HasAutoGeneratedCode
        {
            get { return true; }
        }

        /// <summary>
        /// Determines if we're in a state where the motion can be updated
        /// </summary>
        public override bool IsInMotionState
        {
            get
            {
                int lStateID = mMotionLayer._AnimatorStateID;
                int lTransitionID = mMotionLayer._AnimatorTransitionID;

                // States only count when no transition is running; the listed transitions count at
                // any time.
                if (lTransitionID == 0)
                {
                    if (lStateID == STATE_Empty) { return true; }
                    if (lStateID == STATE_standing_idle_01) { return true; }
                    if (lStateID == STATE_standing_draw_arrow) { return true; }
                    if (lStateID == STATE_standing_aim_recoil) { return true; }
                    if (lStateID == STATE_Aim_idle_Exit) { return true; }
                    if (lStateID == STATE_Aim_idle) { return true; }
                    if (lStateID == STATE_Aim_Draw) { return true; }
                    if (lStateID == STATE_Overdraw_idle) { return true; }
                }
                if (lTransitionID == TRANS_AnyState_standing_draw_arrow) { return true; }
                if (lTransitionID == TRANS_EntryState_standing_draw_arrow) { return true; }
                if (lTransitionID == TRANS_AnyState_Aim_idle) { return true; }
                if (lTransitionID == TRANS_EntryState_Aim_idle) { return true; }
                if (lTransitionID == TRANS_AnyState_Overdraw_idle) { return true; }
                if (lTransitionID == TRANS_EntryState_Overdraw_idle) { return true; }
                if (lTransitionID == TRANS_standing_draw_arrow_standing_aim_recoil) { return true; }
                if (lTransitionID == TRANS_standing_aim_recoil_standing_idle_01) { return true; }
                if (lTransitionID == TRANS_standing_aim_recoil_Aim_Draw) { return true; }
                if (lTransitionID == TRANS_Aim_idle_standing_aim_recoil) { return true; }
                if (lTransitionID == TRANS_Aim_Draw_Aim_idle_Exit) { return true; }
                if (lTransitionID == TRANS_Overdraw_idle_standing_aim_recoil) { return true; }

                return false;
            }
        }

        /// <summary>
        /// Determines if we're in a state where the motion can be updated
        /// </summary>
        /// <param name="rStateID">State ID to to check for</param>
        public override bool IsMotionState(int rStateID)
        {
            if (rStateID == STATE_Empty) { return true; }
            if (rStateID == STATE_standing_idle_01) { return true; }
            if (rStateID == STATE_standing_draw_arrow) { return true; }
            if (rStateID == STATE_standing_aim_recoil) { return true; }
            if (rStateID == STATE_Aim_idle_Exit) { return true; }
            if (rStateID == STATE_Aim_idle) { return true; }
            if (rStateID == STATE_Aim_Draw) { return true; }
            if (rStateID == STATE_Overdraw_idle) { return true; }

            return false;
        }

        /// <summary>
        /// Determines if we're in a state or a transition where the motion
        /// can be updated
        /// </summary>
        /// <param name="rStateID">State ID to to check for</param>
        /// <param name="rTransitionID">Transition ID to check for</param>
        public override bool IsMotionState(int rStateID, int rTransitionID)
        {
            if (rTransitionID == 0)
            {
                if (rStateID == STATE_Empty) { return true; }
                if (rStateID == STATE_standing_idle_01) { return true; }
                if (rStateID == STATE_standing_draw_arrow) { return true; }
                if (rStateID == STATE_standing_aim_recoil) { return true; }
                if (rStateID == STATE_Aim_idle_Exit) { return true; }
                if (rStateID == STATE_Aim_idle) { return true; }
                if (rStateID == STATE_Aim_Draw) { return true; }
                if (rStateID == STATE_Overdraw_idle) { return true; }
            }
            if (rTransitionID == TRANS_AnyState_standing_draw_arrow) { return true; }
            if (rTransitionID == TRANS_EntryState_standing_draw_arrow) { return true; }
            if (rTransitionID == TRANS_AnyState_Aim_idle) { return true; }
            if (rTransitionID == TRANS_EntryState_Aim_idle) { return true; }
            if (rTransitionID == TRANS_AnyState_Overdraw_idle) { return true; }
            if (rTransitionID == TRANS_EntryState_Overdraw_idle) { return true; }
            if (rTransitionID == TRANS_standing_draw_arrow_standing_aim_recoil) { return true; }
            if (rTransitionID == TRANS_standing_aim_recoil_standing_idle_01) { return true; }
            if (rTransitionID == TRANS_standing_aim_recoil_Aim_Draw) { return true; }
            if (rTransitionID == TRANS_Aim_idle_standing_aim_recoil) { return true; }
            if (rTransitionID == TRANS_Aim_Draw_Aim_idle_Exit) { return true; }
            if (rTransitionID == TRANS_Overdraw_idle_standing_aim_recoil) { return true; }

            return false;
        }

        /// <summary>
        /// Load any animator data for the motion
        /// 
        /// NOTE:
        /// The motion and motion layer stored in this motion are no longer
        /// available on construction. We have to wait until OnBeforeActivate is called
        /// </summary>
        public override void LoadAnimatorData()
        {
            // Hashes are built from the layer name and the Bow_BasicAttacks-SM sub-state machine
            // names; renaming a state in the animator without updating these strings leaves the
            // hash unmatched.
            string lLayerName = mMotionController.Animator.GetLayerName(mMotionLayer._AnimatorLayerIndex);

            TRANS_AnyState_standing_draw_arrow = mMotionController.AddAnimatorName("AnyState -> " + lLayerName + ".Bow_BasicAttacks-SM.standing_draw_arrow");
            TRANS_EntryState_standing_draw_arrow = mMotionController.AddAnimatorName("Entry -> " + lLayerName + ".Bow_BasicAttacks-SM.standing_draw_arrow");
            TRANS_AnyState_Aim_idle = mMotionController.AddAnimatorName("AnyState -> " + lLayerName + ".Bow_BasicAttacks-SM.Aim_idle");
            TRANS_EntryState_Aim_idle = mMotionController.AddAnimatorName("Entry -> " + lLayerName + ".Bow_BasicAttacks-SM.Aim_idle");
            TRANS_AnyState_Overdraw_idle = mMotionController.AddAnimatorName("AnyState -> " + lLayerName + ".Bow_BasicAttacks-SM.Overdraw_idle");
            TRANS_EntryState_Overdraw_idle = mMotionController.AddAnimatorName("Entry -> " + lLayerName + ".Bow_BasicAttacks-SM.Overdraw_idle");
            // Empty is the only state looked up at the layer root, outside the sub-state machine.
            STATE_Empty = mMotionController.AddAnimatorName("" + lLayerName + ".Empty");
            STATE_standing_idle_01 = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.standing_idle_01");
            STATE_standing_draw_arrow = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.standing_draw_arrow");
            TRANS_standing_draw_arrow_standing_aim_recoil = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.standing_draw_arrow -> " + lLayerName + ".Bow_BasicAttacks-SM.standing_aim_recoil");
            STATE_standing_aim_recoil = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.standing_aim_recoil");
            TRANS_standing_aim_recoil_standing_idle_01 = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.standing_aim_recoil -> " + lLayerName + ".Bow_BasicAttacks-SM.standing_idle_01");
            TRANS_standing_aim_recoil_Aim_Draw = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.standing_aim_recoil -> " + lLayerName + ".Bow_BasicAttacks-SM.Aim_Draw");
            STATE_Aim_idle_Exit = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Aim_idle_Exit");
            STATE_Aim_idle = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Aim_idle");
            TRANS_Aim_idle_standing_aim_recoil = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Aim_idle -> " + lLayerName + ".Bow_BasicAttacks-SM.standing_aim_recoil");
            STATE_Aim_Draw = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Aim_Draw");
            TRANS_Aim_Draw_Aim_idle_Exit = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Aim_Draw -> " + lLayerName + ".Bow_BasicAttacks-SM.Aim_idle_Exit");
            STATE_Overdraw_idle = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Overdraw_idle");
            TRANS_Overdraw_idle_standing_aim_recoil = mMotionController.AddAnimatorName("" + lLayerName + ".Bow_BasicAttacks-SM.Overdraw_idle -> " + lLayerName + ".Bow_BasicAttacks-SM.standing_aim_recoil");
        }
    }
}
