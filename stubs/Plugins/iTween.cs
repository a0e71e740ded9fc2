// Replacement for iTween: tweens an object's position or scale over "time" seconds (after "delay") in the frame loop, plus its path helpers.
// Hash keys read: x, y, z, position, scale, time, delay, islocal, easetype, looptype, onupdate/oncomplete (+ ...target, ...params).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInExpo, easeOutExpo, easeInBounce, easeOutBounce, easeInBack, spring }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Shake }

    Kind mKind;
    bool mFrom, mLocal, mStarted;
    Hashtable mArgs;
    Vector3 mStart, mEnd;
    float mTime = 1f, mDelay, mElapsed;
    EaseType mEase = EaseType.easeOutExpo;
    LoopType mLoop = LoopType.none;
    static readonly System.Random s_Random = new System.Random();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // An odd trailing argument is silently dropped in this stub, unlike iTween, which logs an
        // error and returns null when the count is odd.
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, false);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void MoveFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, true);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, false);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));
    public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, true);

    // Shakes the position by up to amount, dying down over time, then puts it back.
    public static void ShakePosition(GameObject target, Vector3 amount, float time) => Launch(target, Hash("amount", amount, "time", time), Kind.Shake, false);

    // A new tween replaces one of the same kind still running on the object.
    static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.mKind == kind)
                old.Finish();
        iTween tw = target.AddComponent<iTween>();
        tw.mKind = kind;
        tw.mFrom = from;
        tw.mArgs = args;
        if (args["time"] != null) tw.mTime = Convert.ToSingle(args["time"]);
        if (args["delay"] != null) tw.mDelay = Convert.ToSingle(args["delay"]);
        if (args["islocal"] != null) tw.mLocal = (bool)args["islocal"];
        // Only enum values are read here; an ease type given by name as a string, which iTween
        // also accepts, is ignored in this stub and easeOutExpo stays, and looptype is handled the
        // same way.
        if (args["easetype"] is EaseType e) tw.mEase = e;
        if (args["looptype"] is LoopType l) tw.mLoop = l;
        if (tw.mDelay <= 0f)
            tw.Begin();
    }

    Vector3 Current
    {
        get
        {
            if (mKind == Kind.Scale) return transform.localScale;
            return mLocal ? transform.localPosition : transform.position;
        }
        set
        {
            if (mKind == Kind.Scale) transform.localScale = value;
            else if (mLocal) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Begin()
    {
        mStarted = true;
        Vector3 cur = Current;
        Vector3 other = cur;
        object whole = mArgs[mKind == Kind.Scale ? "scale" : "position"];
        if (whole is Vector3 v) other = v;
        if (mArgs["x"] != null) other.x = Convert.ToSingle(mArgs["x"]);
        if (mArgs["y"] != null) other.y = Convert.ToSingle(mArgs["y"]);
        if (mArgs["z"] != null) other.z = Convert.ToSingle(mArgs["z"]);
        if (mKind == Kind.Shake)
            other = (Vector3)mArgs["amount"];
        mStart = mFrom ? other : cur;
        mEnd = mFrom ? cur : other;
        if (mKind != Kind.Shake)
            Current = mStart;
    }

    void Update()
    {
        if (mArgs == null) // a copy made by Instantiate: the tween stays with the original
        {
            Finish();
            return;
        }
        if (!mStarted)
        {
            mDelay -= Time.deltaTime;
            if (mDelay > 0f) return;
            Begin();
        }
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        if (mKind == Kind.Shake)
        {
            float k = 1f - t;
            Current = mStart + new Vector3(Rand() * mEnd.x, Rand() * mEnd.y, Rand() * mEnd.z) * k;
        }
        else
            Current = mStart + (mEnd - mStart) * Ease(mEase, t);
        Call("onupdate");
        if (t < 1f)
            return;
        if (mKind == Kind.Shake)
            Current = mStart;
        Call("oncomplete");
        if (mLoop == LoopType.none)
        {
            Finish();
            return;
        }
        mElapsed = 0f;
        if (mLoop == LoopType.pingPong)
            (mStart, mEnd) = (mEnd, mStart);
        Current = mStart;
    }

    void Finish()
    {
        enabled = false;
        Destroy(this);
    }

    static float Rand() => (float)(s_Random.NextDouble() * 2.0 - 1.0);

    void Call(string key)
    {
        if (mArgs[key] is not string method)
            return;
        GameObject to = mArgs[key + "target"] as GameObject ?? gameObject;
        to.SendMessage(method, mArgs[key + "params"], SendMessageOptions.DontRequireReceiver);
    }

    static float Ease(EaseType e, float t)
    {
        switch (e)
        {
            case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInBounce: return 1f - Bounce(1f - t);
            case EaseType.easeOutBounce: return Bounce(t);
            case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
            case EaseType.spring: return 1f - Mathf.Cos(t * Mathf.PI * 4.5f) * (float)Math.Exp(-6.0 * t);
            default: return t;
        }
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    // Point at percent (0..1) along a smooth curve through the path's points (Catmull-Rom, end points mirrored).
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        int n = path.Length;
        if (n == 1)
            return path[0];
        float f = Mathf.Clamp01(percent) * (n - 1);
        int i = Mathf.Min((int)f, n - 2);
        float u = f - i;
        Vector3 p0 = i > 0 ? path[i - 1] : path[0] * 2f - path[1];
        Vector3 p1 = path[i], p2 = path[i + 1];
        Vector3 p3 = i + 2 < n ? path[i + 2] : path[n - 1] * 2f - path[n - 2];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    public static float PathLength(Vector3[] path)
    {
        int steps = 20 * Math.Max(path.Length - 1, 1);
        float length = 0f;
        Vector3 prev = PointOnPath(path, 0f);
        for (int i = 1; i <= steps; i++)
        {
            Vector3 p = PointOnPath(path, (float)i / steps);
            length += Vector3.Distance(prev, p);
            prev = p;
        }
        return length;
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        target.transform.position = PointOnPath(path, percent);
    }

    // Turns the object a step towards facing looktarget; time is how long a full turn would take.
    public static void LookUpdate(GameObject target, Vector3 looktarget, float time)
    {
        Transform t = target.transform;
        Vector3 d = looktarget - t.position;
        if (d.sqrMagnitude < 1e-10f)
            return;
        float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
        float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
        Vector3 cur = t.eulerAngles;
        float k = time > 0f ? Mathf.Clamp01(Time.deltaTime / time) : 1f;
        t.eulerAngles = new Vector3(StepAngle(cur.x, pitch, k), StepAngle(cur.y, yaw, k), StepAngle(cur.z, 0f, k));
    }

    static float StepAngle(float from, float to, float k)
    {
        float diff = ((to - from) % 360f + 540f) % 360f - 180f;
        return from + diff * k;
    }
}
