// Stand-in for the iTween tweening plug-in: the calls the game's scripts make. Each tween is an
// iTween component on the tweened object that ticks on the frame clock; hash keys are
// case-insensitive. A new scale or move tween replaces a running one of its kind on that object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only four ease types exist in this stub, while iTween's EaseType has many more, such as
    /// easeOutExpo and easeInOutSine.
    /// </summary>
    public enum EaseType { linear, easeOutBack, easeOutBounce, easeOutElastic }
    public enum LoopType { none, loop, pingPong }

    string kind;
    Hashtable args;
    Vector3 from, to;
    bool vector, running;
    float time, delay, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[(string)args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    /// <summary>Sets the scale to the given one at once, then tweens back to the scale it had.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 original = target.transform.localScale;
        target.transform.localScale = Target(args, "scale", original);
        args["scale"] = original;
        foreach (string axis in new[] { "x", "y", "z" }) args.Remove(axis);
        ScaleTo(target, args);
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
        if (kind == "value")
        {
            tween.vector = !(args["from"] is IConvertible);
            tween.from = Value(args["from"]);
            tween.to = Value(args["to"]);
        }
    }

    static Vector3 Value(object v) => v is Vector2 v2 ? v2 : v is Vector3 v3 ? v3 : new Vector3(Convert.ToSingle(v), 0);

    static Vector3 Target(Hashtable args, string key, Vector3 current)
    {
        Vector3 v = args.Contains(key) ? (Vector3)args[key] : current;
        if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    bool local => args.Contains("islocal") && (bool)args["islocal"];

    Vector3 Current
    {
        get => kind == "scale" ? transform.localScale : local ? transform.localPosition : transform.position;
        set
        {
            if (kind == "scale") transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay - 1e-4f) return;
            running = true;
            elapsed -= delay;
            if (kind != "value")
            {
                foreach (var other in gameObject.components.OfType<iTween>().Where(t => t != this && t.running && t.kind == kind).ToList())
                    Destroy(other);
                from = Current;
                to = Target(args, kind == "scale" ? "scale" : "position", from);
            }
        }
        float t = elapsed >= time - 1e-4f ? 1 : elapsed / time;
        Apply(from + (to - from) * Ease(t));
        if (t < 1) return;
        var loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        // The oncompleteparams key is never read here, so the completion message carries no
        // argument, whereas iTween sends that value with it.
        if (args.Contains("oncomplete"))
            ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"]);
        if (loop == LoopType.none) Destroy(this);
        else
        {
            elapsed = 0;
            if (loop == LoopType.pingPong) (from, to) = (to, from);
        }
    }

    void Apply(Vector3 value)
    {
        if (kind != "value") { Current = value; return; }
        var target = (GameObject)(args["onupdatetarget"] ?? gameObject);
        if (args.Contains("onupdate"))
            target.SendMessage((string)args["onupdate"], vector ? (object)(Vector2)value : value.x);
    }

    float Ease(float t)
    {
        if (t >= 1) return 1;
        // With no easetype key, a tween runs linear here, while iTween falls back to easeOutExpo.
        switch (args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear)
        {
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                float u = t - 1;
                return 1 + u * u * ((s + 1) * u + s);
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            case EaseType.easeOutElastic:
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
            default:
                return t;
        }
    }
}
