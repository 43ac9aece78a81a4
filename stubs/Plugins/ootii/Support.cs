// Stand-in for the Motion Controller framework's camera rig, reticle, geometry and helper
// functions, messages, input source and time keeping, written from their callers in the game.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Cameras
{
    public delegate void CameraUpdateEvent(float rDeltaTime, int rUpdateIndex, BaseCameraRig rCameraRig);

    public class BaseCameraRig : MonoBehaviour
    {
        public event CameraUpdateEvent OnPostLateUpdate;

        void LateUpdate()
        {
            if (OnPostLateUpdate != null) { OnPostLateUpdate(Time.deltaTime, 1, this); }
        }
    }
}

namespace com.ootii.Game
{
    public class TargetingReticle : MonoBehaviour
    {
        public static TargetingReticle Instance;
        public static bool IsVisible;

        void Awake()
        {
            Instance = this;
        }
    }
}

namespace com.ootii.Geometry
{
    public static class Vector3Ext
    {
        /// <summary>Signed degrees from one vector to another, both seen in the plane normal to the axis.</summary>
        public static float HorizontalAngleTo(this Vector3 rFrom, Vector3 rTo, Vector3 rAxis)
        {
            Vector3 lAxis = rAxis.normalized;
            Vector3 lFrom = rFrom - lAxis * Vector3.Dot(rFrom, lAxis);
            Vector3 lTo = rTo - lAxis * Vector3.Dot(rTo, lAxis);
            float lSin = Vector3.Dot(lAxis, Vector3.Cross(lFrom, lTo));
            return (float)System.Math.Atan2(lSin, Vector3.Dot(lFrom, lTo)) * Mathf.Rad2Deg;
        }
    }
}

namespace com.ootii.Helpers
{
    using com.ootii.Geometry;

    public static class InterfaceHelper
    {
        public static T GetComponent<T>(GameObject rGameObject)
        {
            return rGameObject.GetComponent<T>();
        }
    }

    public static class NumberHelper
    {
        public static float GetHorizontalAngle(Vector3 rFrom, Vector3 rTo, Vector3 rAxis)
        {
            return rFrom.HorizontalAngleTo(rTo, rAxis);
        }
    }
}

namespace com.ootii.Messages
{
    public interface IMessage
    {
        int ID { get; set; }
    }
}

namespace com.ootii.Input
{
    public interface IInputSource
    {
        bool IsViewingActivated { get; }
        float ViewX { get; }

        bool IsPressed(string rAction);
        bool IsJustPressed(string rAction);
        bool IsJustReleased(string rAction);
        bool IsReleased(string rAction);
    }

    /// <summary>
    /// Buttons pressed and released by alias from outside (the host); a change counts as just
    /// pressed or just released for the one frame after it.
    /// </summary>
    public class ButtonInputSource : MonoBehaviour, IInputSource
    {
        private readonly Dictionary<string, bool> mDown = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> mChangeFrame = new Dictionary<string, int>();

        public bool IsViewingActivated { get { return false; } }
        public float ViewX { get { return 0f; } }

        public void SetButton(string rAction, bool rDown)
        {
            mDown[rAction] = rDown;
            mChangeFrame[rAction] = Time.frameCount + 1;
        }

        public bool IsPressed(string rAction)
        {
            return mDown.TryGetValue(rAction, out bool lDown) && lDown;
        }

        public bool IsReleased(string rAction)
        {
            return !IsPressed(rAction);
        }

        public bool IsJustPressed(string rAction)
        {
            return IsPressed(rAction) && JustChanged(rAction);
        }

        public bool IsJustReleased(string rAction)
        {
            return IsReleased(rAction) && JustChanged(rAction);
        }

        private bool JustChanged(string rAction)
        {
            return mChangeFrame.TryGetValue(rAction, out int lFrame) && lFrame == Time.frameCount;
        }
    }
}

namespace com.ootii.Timing
{
    public static class TimeManager
    {
        /// <summary>This frame's deltaTime as a share of a 60 FPS frame; 0 until Update runs.</summary>
        public static float Relative60FPSDeltaTime { get; private set; }

        public static void Initialize()
        {
            Relative60FPSDeltaTime = 0f;
        }

        public static void Update()
        {
            Relative60FPSDeltaTime = Time.deltaTime * 60f;
        }
    }
}
