// Stands in for iTween, the tweening library: each call puts one tween component on its object.
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInSine, easeOutExpo, easeInExpo, easeOutQuad, easeInQuint, easeOutQuint, easeInOutBack }
    public enum LoopType { none, pingPong }

    string method;
    Hashtable args;
    float time, delay, running;
    EaseType ease;
    LoopType loop;
    bool begun;
    Vector3 from, to;      // ColorTo keeps the alpha in x
    Vector3[] points;      // MoveTo along a path: the start, then each point

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { launch(target, args, "MoveTo"); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveAdd(GameObject target, Hashtable args) { launch(target, args, "MoveAdd"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { launch(target, args, "ScaleFrom"); }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { launch(target, args, "RotateTo"); }
    public static void RotateBy(GameObject target, Hashtable args) { launch(target, args, "RotateBy"); }
    public static void ColorTo(GameObject target, Hashtable args) { launch(target, args, "ColorTo"); }
    public static void ShakePosition(GameObject target, Hashtable args) { launch(target, args, "ShakePosition"); }
    public static void ShakeScale(GameObject target, Hashtable args) { launch(target, args, "ShakeScale"); }

    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        target.transform.position = Vector3.Lerp(target.transform.position, position, Time.deltaTime / time);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    static void launch(GameObject target, Hashtable args, string method)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.method = method;
        tween.args = args;
        // Only time sets the length here; keys such as speed or islocal are ignored, unlike
        // iTween, which can derive the time from speed and move in local space.
        tween.time = tween.number("time", 1);
        tween.delay = tween.number("delay", 0);
        object ease = args["easetype"] ?? args["transition"];
        // Only the eight listed ease names parse here; names iTween knows, such as easeInOutQuad
        // or spring, make Enum.Parse throw.
        tween.ease = ease == null ? EaseType.easeOutExpo
            : ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
        object loop = args["looptype"];
        // There is no loop value here, so looptype loop, which iTween accepts, makes Enum.Parse
        // throw.
        tween.loop = loop == null ? LoopType.none
            : loop is LoopType ? (LoopType)loop : (LoopType)Enum.Parse(typeof(LoopType), loop.ToString(), true);
    }

    float number(string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

    // The x, y and z keys, each falling back to the given vector's value.
    Vector3 axes(Vector3 otherwise)
    {
        return new Vector3(number("x", otherwise.x), number("y", otherwise.y), number("z", otherwise.z));
    }

    static float shortest(float from, float to) { return ((to - from) % 360 + 540) % 360 - 180; }

    void begin()
    {
        Transform t = transform;
        switch (method)
        {
            case "MoveTo":
                from = t.position;
                to = args.Contains("position") ? (Vector3)args["position"] : axes(from);
                object path = args["path"];
                if (path == null) break;
                Vector3[] through = path as Vector3[] ?? Array.ConvertAll((Transform[])path, p => p.position);
                points = new Vector3[through.Length + 1];
                points[0] = from;
                through.CopyTo(points, 1);
                break;
            case "MoveAdd":
                from = t.position;
                to = from + (args.Contains("amount") ? (Vector3)args["amount"] : axes(Vector3.zero));
                break;
            case "ScaleFrom":
                to = t.localScale;
                from = args.Contains("scale") ? (Vector3)args["scale"] : axes(to);
                break;
            case "RotateTo":
                from = t.eulerAngles;
                Vector3 angles = axes(from);
                to = from + new Vector3(shortest(from.x, angles.x), shortest(from.y, angles.y), shortest(from.z, angles.z));
                break;
            case "RotateBy":
                from = t.eulerAngles;
                to = from + axes(Vector3.zero) * 360;
                break;
            case "ColorTo":
                // Only the alpha is tweened here, unlike iTween, whose ColorTo also changes red,
                // green and blue.
                from.x = renderer.material.color.a;
                to.x = number("a", from.x);
                break;
            case "ShakePosition":
                from = t.position;
                to = args.Contains("amount") ? (Vector3)args["amount"] : axes(Vector3.zero);
                break;
            case "ShakeScale":
                from = t.localScale;
                to = args.Contains("amount") ? (Vector3)args["amount"] : axes(Vector3.zero);
                break;
        }
    }

    void Update()
    {
        if ((delay -= Time.deltaTime) > 0) return;
        if (!begun)
        {
            begin();
            begun = true;
        }
        running += Time.deltaTime;
        float p = running / time;
        if (loop == LoopType.pingPong)
        {
            p %= 2;
            apply(p, eased(p > 1 ? 2 - p : p));
        }
        else if (p < 1)
            apply(p, eased(p));
        else
        {
            apply(1, 1);
            complete();
        }
    }

    void apply(float p, float e)
    {
        Transform t = transform;
        switch (method)
        {
            case "MoveTo":
            case "MoveAdd":
                t.position = points == null ? from + (to - from) * e : along(e);
                break;
            case "ScaleFrom":
                t.localScale = from + (to - from) * e;
                break;
            case "RotateTo":
            case "RotateBy":
                t.eulerAngles = from + (to - from) * e;
                break;
            case "ColorTo":
                Color color = renderer.material.color;
                color.a = from.x + (to.x - from.x) * e;
                renderer.material.color = color;
                break;
            case "ShakePosition":
                t.position = from + jitter(1 - p);
                break;
            case "ShakeScale":
                t.localScale = from + jitter(1 - p);
                break;
        }
    }

    // A random offset within the shake amount, shrunk by the given share; none at the end.
    Vector3 jitter(float share)
    {
        Vector3 d = to * share;
        return new Vector3(Random.Range(-d.x, d.x), Random.Range(-d.y, d.y), Random.Range(-d.z, d.z));
    }

    // The point at share e of the path's length, through each point in turn.
    Vector3 along(float e)
    {
        float length = 0;
        for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
        float left = e * length;
        for (int i = 1; i < points.Length; i++)
        {
            float step = Vector3.Distance(points[i - 1], points[i]);
            if (left <= step || i == points.Length - 1)
                return points[i - 1] + (points[i] - points[i - 1]) * (step > 0 ? left / step : 1);
            left -= step;
        }
        return points[0];
    }

    float eased(float t)
    {
        switch (ease)
        {
            case EaseType.easeInSine: return 1 - MathF.Cos(t * MathF.PI / 2);
            case EaseType.easeOutExpo: return 1 - MathF.Pow(2, -10 * t);
            case EaseType.easeInExpo: return MathF.Pow(2, 10 * (t - 1));
            case EaseType.easeOutQuad: return t * (2 - t);
            case EaseType.easeInQuint: return t * t * t * t * t;
            case EaseType.easeOutQuint: return 1 + MathF.Pow(t - 1, 5);
            case EaseType.easeInOutBack:
                const float s = 1.70158f * 1.525f;
                t *= 2;
                if (t < 1) return 0.5f * t * t * ((s + 1) * t - s);
                t -= 2;
                return 0.5f * (t * t * ((s + 1) * t + s) + 2);
            default: return t;
        }
    }

    void complete()
    {
        enabled = false;
        Destroy(this);
        if (!args.Contains("oncomplete")) return;
        string message = (string)args["oncomplete"];
        GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        if (args.Contains("oncompleteparams")) target.SendMessage(message, args["oncompleteparams"]);
        else target.SendMessage(message);
    }
}
