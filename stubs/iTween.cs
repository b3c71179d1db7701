// Stand-in for iTween: a small working replacement, written from the game's calls, with only the
// members that they use. A tween is a component of the tweened object, stepped after the frame's
// coroutines, so it ends with its object. Every ease type runs linear: the end value and the time
// are what the game rests on.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce, easeInOutBounce, easeOutElastic, easeInOutElastic, easeInOutBack }

    public enum LoopType { pingPong }

    string kind;
    Hashtable args;
    bool paused, begun, pingPong;
    int frames;
    Vector3 from, to;

    /// <summary>Keys are taken without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    /// <summary>z in degrees, not wrapped: -1080 is three turns.</summary>
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);

    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    public static void Pause(GameObject target) { foreach (var t in Running(target)) t.paused = true; }

    public static void Resume(GameObject target) { foreach (var t in Running(target)) t.paused = false; }

    public static void Stop(GameObject target) { foreach (var t in Running(target)) End(t); }

    static iTween[] Running(GameObject target) =>
        target.components.OfType<iTween>().Where(t => t.enabled).ToArray();

    /// <summary>A new tween of a kind replaces the running one, unless all its arguments are the same.</summary>
    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var same = Running(target).Where(t => t.kind == kind).ToArray();
        if (same.Any(t => t.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(args[k], t.args[k])))) return;
        foreach (var t in same) End(t);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.pingPong = args.ContainsKey("looptype");
    }

    static void End(iTween t)
    {
        t.enabled = false;
        Destroy(t);
    }

    float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    Vector3 Value
    {
        get
        {
            if (kind == "rotate") return new Vector3(0f, 0f, transform.angle);
            if (kind == "scale") return transform.localScale;
            return args["islocal"] is true ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == "rotate") transform.angle = value.z;
            else if (kind == "scale") transform.localScale = value;
            else if (args["islocal"] is true) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void LateUpdate()
    {
        if (paused) return;
        float delay = Number("delay", 0f), time = Number("time", 1f), elapsed = ++frames / (float)Engine.FramesPerSecond - delay;
        if (elapsed < 0f) return;
        if (!begun)
        {
            begun = true;
            from = Value;
            to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
        }
        float part = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        Value = from + new Vector3((to.x - from.x) * part, (to.y - from.y) * part, (to.z - from.z) * part);
        if (part < 1f) return;
        if (pingPong)
        {
            (from, to) = (to, from);
            frames = (int)Math.Round(delay * Engine.FramesPerSecond);
            return;
        }
        End(this);
        if (args["oncomplete"] is string method) Engine.Send(args["oncompletetarget"] as GameObject ?? gameObject, method);
    }
}
