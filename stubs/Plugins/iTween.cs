// Stand-in for the iTween animation package: MoveTo and RotateTo add this component, which moves
// the position or turns the euler angles from where they are to the target over `time` after
// `delay`, with an optional pingPong loop, easeInOutQuad or a linear ease, and an onupdate message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private bool mRotate;
    private Vector3 mFrom;
    private Vector3 mTo;
    private float mTime;
    private float mDelay;
    private bool mPingPong;
    private bool mEaseInOut;
    private bool mIgnoreTimeScale;
    private string mOnUpdate;
    private float mElapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, false);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, true);
    }

    private static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.mRotate = rotate;
        tween.mFrom = rotate ? target.transform.eulerAngles : target.transform.position;
        // The z key is ignored and z keeps its starting value, unlike iTween, whose MoveTo and
        // RotateTo also take z.
        tween.mTo = new Vector3(Number(args, "x", tween.mFrom.x), Number(args, "y", tween.mFrom.y), tween.mFrom.z);
        tween.mTime = Number(args, "time", 1f);
        tween.mDelay = Number(args, "delay", 0f);
        tween.mPingPong = "pingPong".Equals(args["loopType"] as string, StringComparison.OrdinalIgnoreCase);
        // Any ease other than easeInOutQuad runs linearly in this stub, unlike iTween, which uses
        // easeOutExpo when no easeType is given.
        tween.mEaseInOut = "easeInOutQuad".Equals(args["easeType"] as string, StringComparison.OrdinalIgnoreCase);
        tween.mIgnoreTimeScale = args["ignoretimescale"] is bool b && b;
        tween.mOnUpdate = args["onupdate"] as string;
    }

    private static float Number(Hashtable args, string key, float defaultValue)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    void Update()
    {
        mElapsed += mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = (mElapsed - mDelay) / mTime;
        if (t < 0f) { return; }
        if (mPingPong)
        {
            int leg = (int)Math.Floor(t);
            t -= leg;
            if (leg % 2 == 1) { t = 1f - t; }
        }
        t = Mathf.Clamp01(t);
        float eased = !mEaseInOut ? t : t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
        Vector3 value = mFrom + (mTo - mFrom) * eased;
        if (mRotate) { transform.eulerAngles = value; }
        else { transform.position = value; }
        if (mOnUpdate != null) { SendMessage(mOnUpdate, SendMessageOptions.DontRequireReceiver); }
        if (!mPingPong && t >= 1f) { Destroy(this); }
    }
}
