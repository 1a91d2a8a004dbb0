// Stand-in for the iTween tween plug-in: MoveTo, RotateTo, PunchRotation, ShakeRotation, LookUpdate
// and Stop really tween the transform over game time; oncomplete is sent to oncompletetarget.
// Written from the game's calls; not the plug-in's code.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only MoveTo, RotateTo, PunchRotation and ShakeRotation tween, and only three ease types exist.
/// Unlike iTween, keys such as looptype and delay are ignored, so no tween ever repeats or waits,
/// and an easetype name outside the three makes Enum.Parse throw.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear, easeInSine, easeOutExpo }
    enum Kind { Move, Rotate, Punch, Shake }

    Kind kind;
    Vector3 from, to, amount;
    bool isLocal;
    float duration = 1f, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    string onComplete;
    GameObject onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => RotateTo(target, Hash("rotation", rotation, "time", time));
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, Kind.Rotate, args);
    public static void PunchRotation(GameObject target, Hashtable args) => Launch(target, Kind.Punch, args);
    public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, Kind.Shake, args);

    /// <summary>Turns the object a step towards looking at the point; called every frame by its user.</summary>
    public static void LookUpdate(GameObject target, Vector3 looktarget, float time)
    {
        Transform t = target.transform;
        Vector3 d = looktarget - t.position;
        if (d.sqrMagnitude < 1e-8f) return;
        t.rotation = Quaternion.Slerp(t.rotation, Quaternion.LookRotation(d), time > 0 ? Time.deltaTime / time * 5f : 1f);
    }

    /// <summary>Stops every running tween.</summary>
    public static void Stop() { foreach (iTween t in FindObjectsOfType<iTween>()) Destroy(t); }
    public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) Destroy(t); }

    static float F(object o) => Convert.ToSingle(o);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        if (target == null) return;
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.kind == kind || (old.kind != Kind.Move && kind != Kind.Move)) Destroy(old);
        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (args.ContainsKey("time")) tw.duration = F(args["time"]);
        if (args.ContainsKey("easetype")) tw.ease = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
        if (args.ContainsKey("oncomplete")) tw.onComplete = args["oncomplete"].ToString();
        tw.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        Transform t = target.transform;
        if (kind == Kind.Move)
        {
            tw.from = tw.isLocal ? t.localPosition : t.position;
            tw.to = args.ContainsKey("position") ? (Vector3)args["position"] : tw.from;
        }
        else
        {
            tw.from = tw.isLocal ? t.localEulerAngles : t.eulerAngles;
            tw.to = args.ContainsKey("rotation") ? (Vector3)args["rotation"] : tw.from;
            tw.amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
        }
        Vector3 axes = kind == Kind.Move || kind == Kind.Rotate ? tw.to : tw.amount;
        if (args.ContainsKey("x")) axes.x = F(args["x"]);
        if (args.ContainsKey("y")) axes.y = F(args["y"]);
        if (args.ContainsKey("z")) axes.z = F(args["z"]);
        if (kind == Kind.Move || kind == Kind.Rotate) tw.to = axes; else tw.amount = axes;
        if (kind == Kind.Rotate)
            for (int i = 0; i < 3; i++) tw.to[i] = tw.from[i] + Mathf.Repeat(tw.to[i] - tw.from[i] + 180f, 360f) - 180f;
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
            default: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        }
    }

    void Apply(float t)
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                Vector3 p = Vector3.LerpUnclamped(from, to, Ease(t));
                if (isLocal) tr.localPosition = p; else tr.position = p;
                break;
            case Kind.Rotate:
                SetEuler(Vector3.LerpUnclamped(from, to, Ease(t)));
                break;
            case Kind.Punch:
                SetEuler(from + amount * (t >= 1 ? 0 : Mathf.Sin(t * Mathf.PI * 4) * (1 - t)));
                break;
            case Kind.Shake:
                SetEuler(t >= 1 ? from : from + Vector3.Scale(amount, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - t));
                break;
        }
    }
    void SetEuler(Vector3 e) { if (isLocal) transform.localEulerAngles = e; else transform.eulerAngles = e; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(t);
        if (elapsed < duration) return;
        if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget) onCompleteTarget.SendMessage(onComplete, null, SendMessageOptions.DontRequireReceiver);
        Destroy(this);
    }
}
