// Stand-in for the DOTween plug-in (DG.Tweening): DOPath really moves a transform along a
// Catmull-Rom path over game time, SetLookAt faces along it, DOKill stops it. Written from the
// game's calls; not the plug-in's code.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal bool lookAt, killed;
        internal List<Vector3> samples = new List<Vector3>();
        internal List<float> lengths = new List<float>();

        internal Vector3 At(float t)
        {
            float want = t * lengths[lengths.Count - 1];
            int i = lengths.FindIndex(l => l >= want);
            if (i <= 0) return samples[0];
            float seg = lengths[i] - lengths[i - 1];
            return Vector3.Lerp(samples[i - 1], samples[i], seg > 0 ? (want - lengths[i - 1]) / seg : 1);
        }
    }

    /// <summary>Advances the running tweens each frame, as the plug-in's own hidden object does.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        internal static DOTweenComponent runner;
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tw)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject g = new GameObject("[DOTween]");
                DontDestroyOnLoad(g);
                runner = g.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tw);
        }

        void Update()
        {
            foreach (Tween tw in tweens.ToArray())
            {
                if (tw.killed || !tw.target) { tweens.Remove(tw); continue; }
                tw.elapsed += Time.deltaTime;
                // Progress here is linear in time. DOTween applies its default ease (OutQuad
                // unless changed), so a real path starts faster and slows near its end.
                float t = tw.duration > 0 ? Mathf.Clamp01(tw.elapsed / tw.duration) : 1;
                Vector3 p = tw.At(t);
                if (tw.lookAt)
                {
                    Vector3 ahead = tw.At(Mathf.Min(1, t + 0.01f)) - p;
                    if (ahead.sqrMagnitude > 1e-8f) tw.target.rotation = Quaternion.LookRotation(ahead);
                }
                tw.target.position = p;
                if (t >= 1) tweens.Remove(tw);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Moves through the points from the current position at constant speed.</summary>
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            List<Vector3> pts = new List<Vector3> { target.position };
            pts.AddRange(path);
            Tween tw = new Tween { target = target, duration = duration };
            int steps = pathType == PathType.CatmullRom ? System.Math.Max(resolution, 1) : 1;
            tw.samples.Add(pts[0]);
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                Vector3 p0 = pts[System.Math.Max(i - 1, 0)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[System.Math.Min(i + 2, pts.Count - 1)];
                for (int s = 1; s <= steps; s++)
                {
                    float t = (float)s / steps;
                    tw.samples.Add(pathType == PathType.Linear ? Vector3.Lerp(p1, p2, t) :
                        0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t * t + (3 * p1 - p0 - 3 * p2 + p3) * t * t * t));
                }
            }
            float total = 0;
            for (int i = 0; i < tw.samples.Count; i++)
            {
                if (i > 0) total += Vector3.Distance(tw.samples[i - 1], tw.samples[i]);
                tw.lengths.Add(total);
            }
            DOTweenComponent.Add(tw);
            return tw;
        }

        public static int DOKill(this Transform target, bool complete = false)
        {
            int n = 0;
            foreach (Tween tw in DOTweenComponent.tweens)
                if (tw.target == target && !tw.killed) { tw.killed = true; n++; if (complete) target.position = tw.At(1); }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Turns the target to face along the path as it moves.</summary>
        public static Tween SetLookAt(this Tween tween, float lookAhead)
        {
            // lookAhead is ignored in this stub, which always aims 1% of the path ahead (see
            // Update). DOTween uses the given fraction.
            tween.lookAt = true;
            return tween;
        }
    }
}
