// Stand-in for the iTween animation library: each tween is a component on its target that the
// frame loop advances (MoveBy, ScaleTo, RotateAdd, FadeTo; time, delay, speed, easetype, looptype).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine, easeOutBack }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Fade }

    Kind _kind;
    Vector3 _from, _to;
    float _time, _elapsed;
    EaseType _ease;
    LoopType _loop;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Get(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static void Launch(GameObject target, Kind kind, Hashtable args, Vector3 from, Vector3 to)
    {
        // Adds a new tween on every call, so same-kind tweens on one object run together; iTween
        // itself stops an older conflicting tween of that kind.
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._from = from;
        tween._to = to;
        float distance = (to - from).magnitude;
        tween._time = args.ContainsKey("speed") ? distance / Get(args, "speed", 1f) : Get(args, "time", 1f);
        tween._elapsed = -Get(args, "delay", 0f);
        // Defaults to linear and takes only the enum. iTween defaults to easeOutExpo and also
        // accepts an ease type's name as a string, which this cast rejects.
        tween._ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween._loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position;
        Vector3 by = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
        Launch(target, Kind.Move, args, from, from + target.transform.rotation * by);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localScale;
        Launch(target, Kind.Scale, args, from, new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z)));
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localRotation.eulerAngles;
        Launch(target, Kind.Rotate, args, from, from + new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0)));
    }

    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }

    public static void FadeTo(GameObject target, Hashtable args)
    {
        float from = Alpha(target);
        Launch(target, Kind.Fade, args, new Vector3(from, 0, 0), new Vector3(Get(args, "alpha", 0), 0, 0));
    }

    static float Alpha(GameObject target)
    {
        SpriteRenderer sr = target.GetComponentInChildren<SpriteRenderer>();
        if (sr != null) return sr.color.a;
        Graphic g = target.GetComponentInChildren<Graphic>();
        return g != null ? g.color.a : 1f;
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            default:
                const float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
        }
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed < 0) return;
        float t = _time <= 0 ? 1f : Mathf.Clamp01(_elapsed / _time);
        Apply(_from + (_to - _from) * Ease(_ease, t));
        if (t < 1f) return;
        switch (_loop)
        {
            case LoopType.none: Destroy(this); break;
            case LoopType.loop: _elapsed = 0; break;
            case LoopType.pingPong: _elapsed = 0; Vector3 swap = _from; _from = _to; _to = swap; break;
        }
    }

    void Apply(Vector3 value)
    {
        switch (_kind)
        {
            case Kind.Move: transform.position = value; break;
            case Kind.Scale: transform.localScale = value; break;
            case Kind.Rotate: transform.localRotation = Quaternion.Euler(value); break;
            case Kind.Fade:
                foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true))
                    sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, value.x);
                foreach (Graphic g in GetComponentsInChildren<Graphic>(true))
                    g.color = new Color(g.color.r, g.color.g, g.color.b, value.x);
                break;
        }
    }
}
