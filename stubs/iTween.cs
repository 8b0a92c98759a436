// Stand-in for the iTween tweening library: each tween call adds an iTween component to the target
// GameObject that moves, scales, rotates or counts a value over game time and sends the start,
// update and complete callbacks by message. Written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInQuad,
        easeInCubic,
        easeInBounce,
        easeOutBounce,
        easeInBack
    }

    /// <summary>
    /// Only none is defined in this stub; the iTween library also has loop and pingPong.
    /// </summary>
    public enum LoopType
    {
        none
    }

    public static class Defaults
    {
        /// <summary>
        /// The default ease is linear in this stub, unlike iTween, whose default is easeOutExpo.
        /// Strings or enum values naming curves other than the six above fall back to this default
        /// only when the key is absent. An unknown name makes Enum.Parse throw.
        /// </summary>
        public static EaseType easeType = EaseType.linear;
    }

    enum Kind
    {
        MoveTo,
        MoveBy,
        ScaleTo,
        ScaleBy,
        RotateTo,
        ValueTo
    }

    // Tag a caller may read or set to tell tweens apart (the "name" key).
    public string _name;

    Kind kind;
    Hashtable args;
    bool ready;
    bool running;
    bool done;
    float delayLeft;
    float duration;
    float elapsed;
    EaseType ease;
    bool isLocal;
    Vector3[] points;
    Vector3 startVec;
    Vector3 endVec;
    float startValue;
    float endValue;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable table = new Hashtable();
        // A trailing key with no value is dropped silently in this stub, unlike iTween, which logs
        // an error and returns null for an odd count.
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            table[pairs[i]] = pairs[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Does nothing in this stub, unlike iTween, which starts a zero-length MoveBy on the target to
    /// prepare it for later tweens.
    /// </summary>
    public static void Init(GameObject target)
    {
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveTo);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveBy);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ScaleTo);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Hash("scale", scale, "time", time), Kind.ScaleTo);
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ScaleBy);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateTo);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ValueTo);
    }

    // Ends every tween on the object at once, without completion callbacks.
    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tween in target.transform.GetComponents<iTween>())
        {
            tween.done = true;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null)
        {
            Debug.LogWarning("iTween: no target for " + kind);
            return;
        }
        Hashtable lower = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            lower[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        // Each call adds another component beside any tween already on the object. iTween checks
        // for conflicts when a tween starts and ends an earlier tween of the same type, so two
        // tweens here can drive one property at once.
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = lower;
        tween._name = lower["name"] as string;
        tween.delayLeft = Number(lower["delay"], 0f);
        tween.isLocal = lower["islocal"] is bool && (bool)lower["islocal"];
        tween.ease = ToEase(lower["easetype"]);
        tween.ready = true;
    }

    static float Number(object value, float fallback)
    {
        return value == null ? fallback : Convert.ToSingle(value);
    }

    static EaseType ToEase(object value)
    {
        if (value is EaseType)
        {
            return (EaseType)value;
        }
        if (value is string)
        {
            return (EaseType)Enum.Parse(typeof(EaseType), (string)value, true);
        }
        return Defaults.easeType;
    }

    static Vector3 ToVector(object value, bool local)
    {
        Transform t = value as Transform;
        if (t != null)
        {
            return local ? t.localPosition : t.position;
        }
        return (Vector3)value;
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        if (!ready)
        {
            // A copy made by Instantiate carries no tween.
            Destroy(this);
            done = true;
            return;
        }
        float step = Time.deltaTime;
        if (!running)
        {
            delayLeft -= step;
            if (delayLeft > 0f)
            {
                return;
            }
            step = Number(args["delay"], 0f) > 0f ? -delayLeft : step;
            Begin();
            if (done)
            {
                return;
            }
        }
        elapsed += step;
        float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
        Apply(t);
        if (t >= 1f)
        {
            Finish();
        }
    }

    void Begin()
    {
        running = true;
        Transform tr = transform;
        object time = args["time"];
        duration = Number(time, 1f);
        switch (kind)
        {
            case Kind.MoveTo:
            {
                Vector3 current = isLocal ? tr.localPosition : tr.position;
                List<Vector3> list = new List<Vector3>();
                if (args["path"] != null)
                {
                    list.Add(current);
                    foreach (object point in (IEnumerable)args["path"])
                    {
                        list.Add(ToVector(point, isLocal));
                    }
                }
                else
                {
                    list.Add(current);
                    list.Add(ToVector(args["position"], isLocal));
                }
                points = list.ToArray();
                if (args["speed"] != null && time == null)
                {
                    duration = PathLength() / Number(args["speed"], 1f);
                }
                break;
            }
            case Kind.MoveBy:
                startVec = tr.position;
                endVec = tr.position + tr.rotation * (Vector3)args["amount"];
                SpeedToDuration(time);
                break;
            case Kind.ScaleTo:
                startVec = tr.localScale;
                endVec = args["scale"] is Transform ? ((Transform)args["scale"]).localScale : (Vector3)args["scale"];
                break;
            case Kind.ScaleBy:
            {
                Vector3 amount = (Vector3)args["amount"];
                startVec = tr.localScale;
                endVec = new Vector3(startVec.x * amount.x, startVec.y * amount.y, startVec.z * amount.z);
                break;
            }
            case Kind.RotateTo:
            {
                startVec = isLocal ? tr.localRotation.eulerAngles : tr.rotation.eulerAngles;
                object target = args["rotation"];
                Vector3 goal = target is Transform ? ((Transform)target).rotation.eulerAngles : (Vector3)target;
                // Turn the short way round on each axis.
                endVec = new Vector3(startVec.x + DeltaAngle(startVec.x, goal.x),
                    startVec.y + DeltaAngle(startVec.y, goal.y),
                    startVec.z + DeltaAngle(startVec.z, goal.z));
                break;
            }
            case Kind.ValueTo:
                startValue = Number(args["from"], 0f);
                endValue = Number(args["to"], 0f);
                break;
        }
        Send("onstart", null);
    }

    void SpeedToDuration(object time)
    {
        if (args["speed"] != null && time == null)
        {
            duration = Distance(startVec, endVec) / Number(args["speed"], 1f);
        }
    }

    float PathLength()
    {
        float length = 0f;
        for (int i = 1; i < points.Length; i++)
        {
            length += Distance(points[i - 1], points[i]);
        }
        return length;
    }

    void Apply(float p)
    {
        float e = Ease(ease, p);
        Transform tr = transform;
        switch (kind)
        {
            case Kind.MoveTo:
            {
                // Between path points the object moves along straight segments in this stub,
                // unlike iTween, which moves along a curved spline through the points.
                Vector3 at = PointOnPath(p >= 1f ? 1f : (p <= 0f ? 0f : e));
                if (isLocal)
                {
                    tr.localPosition = at;
                }
                else
                {
                    tr.position = at;
                }
                break;
            }
            case Kind.MoveBy:
                tr.position = Lerp(startVec, endVec, p, e);
                break;
            case Kind.ScaleTo:
            case Kind.ScaleBy:
                tr.localScale = Lerp(startVec, endVec, p, e);
                break;
            case Kind.RotateTo:
            {
                Vector3 angles = Lerp(startVec, endVec, p, e);
                Quaternion rotation = Quaternion.Euler(angles.x, angles.y, angles.z);
                if (isLocal)
                {
                    tr.localRotation = rotation;
                }
                else
                {
                    tr.rotation = rotation;
                }
                break;
            }
            case Kind.ValueTo:
            {
                float value = p >= 1f ? endValue : (p <= 0f ? startValue : startValue + (endValue - startValue) * e);
                Send("onupdate", value);
                return;
            }
        }
        Send("onupdate", null);
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float p, float e)
    {
        if (p >= 1f)
        {
            return b;
        }
        if (p <= 0f)
        {
            return a;
        }
        return a + (b - a) * e;
    }

    // Position at fraction f of the path's length; an overshooting ease runs on past the ends.
    Vector3 PointOnPath(float f)
    {
        if (points.Length == 1)
        {
            return points[0];
        }
        float want = f * PathLength();
        int last = points.Length - 1;
        for (int i = 1; i <= last; i++)
        {
            float segment = Distance(points[i - 1], points[i]);
            if (i == last || (want <= segment && want >= 0f) || want < 0f)
            {
                return segment <= 0f ? points[i] : points[i - 1] + (points[i] - points[i - 1]) * (want / segment);
            }
            want -= segment;
        }
        return points[last];
    }

    static float Distance(Vector3 a, Vector3 b)
    {
        float x = a.x - b.x;
        float y = a.y - b.y;
        float z = a.z - b.z;
        return (float)Math.Sqrt(x * x + y * y + z * z);
    }

    static float DeltaAngle(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    void Finish()
    {
        Send("oncomplete", null);
        done = true;
        Destroy(this);
    }

    // Sends a callback by message: onupdate of ValueTo carries the value, others their params.
    void Send(string key, object value)
    {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method))
        {
            return;
        }
        GameObject target = args[key + "target"] as GameObject;
        if (args[key + "target"] == null)
        {
            target = gameObject;
        }
        if (target == null)
        {
            return;
        }
        object parameter = value ?? args[key + "params"];
        if (parameter == null)
        {
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(method, parameter, SendMessageOptions.DontRequireReceiver);
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInBounce:
                return 1f - BounceOut(1f - t);
            case EaseType.easeOutBounce:
                return BounceOut(t);
            case EaseType.easeInBack:
            {
                const float s = 1.70158f;
                return t * t * ((s + 1f) * t - s);
            }
            default:
                return t;
        }
    }

    static float BounceOut(float t)
    {
        const float k = 7.5625f;
        if (t < 1f / 2.75f)
        {
            return k * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return k * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return k * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }
}
