// Stand-in for the Unity engine's camera, audio, animator and navigation components, with the plain
// behaviour the game's scripts rely on. Written from the game's calls; not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Camera, audio, animator and agent work by arithmetic alone, with no pixels, sound, animation
    /// curves or nav mesh, and most changes take effect in the call that makes them.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
        public bool orthographic;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        static Camera[] allCameras => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
        /// <summary>
        /// aspect cannot be set here, unlike Unity, where a script can override it.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        Vector3 ViewDirection(Vector3 screen)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = screen.x / pixelWidth * 2 - 1, ny = screen.y / pixelHeight * 2 - 1;
            return new Vector3(nx * tan * aspect, ny * tan, 1);
        }
        public Ray ScreenPointToRay(Vector3 screen)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), transform.forward);
            return new Ray(transform.position, transform.rotation * ViewDirection(screen));
        }
        /// <summary>z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            if (orthographic)
            {
                float h = orthographicSize, w = h * aspect;
                return transform.TransformPoint(new Vector3((screen.x / pixelWidth * 2 - 1) * w, (screen.y / pixelHeight * 2 - 1) * h, screen.z));
            }
            return transform.position + transform.rotation * (ViewDirection(screen) * screen.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 screen) => new Vector3(screen.x / pixelWidth, screen.y / pixelHeight, screen.z);
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            if (orthographic)
                return new Vector3((local.x / (orthographicSize * aspect) + 1) / 2 * pixelWidth, (local.y / orthographicSize + 1) / 2 * pixelHeight, local.z);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Math.Abs(local.z) < 1e-6f) local.z = 1e-6f;
            return new Vector3((local.x / (local.z * tan * aspect) + 1) / 2 * pixelWidth, (local.y / (local.z * tan) + 1) / 2 * pixelHeight, local.z);
        }

        /// <summary>Renders (no pixels) and passes the frame through the camera's image effects.</summary>
        public void Render()
        {
            RenderTexture source = new RenderTexture(pixelWidth, pixelHeight, 24);
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                if (mb.enabled && mb.awoken) Engine.Call(mb, "OnRenderImage", new object[] { source, targetTexture });
        }
        internal static void RenderAll()
        {
            foreach (Camera c in allCameras) c.Render();
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples, channels = 1, frequency = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays for the clip's length (in real time) or while it loops; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop, playOnAwake = true;
        bool playing;
        float startedAt;
        public bool isPlaying => playing && clip != null && gameObject.activeInHierarchy && (loop || Time.realtimeSinceStartup - startedAt < clip.length);
        public float time { get => playing && clip != null ? (Time.realtimeSinceStartup - startedAt) % Math.Max(clip.length, 1e-6f) : 0; set => startedAt = Time.realtimeSinceStartup - value; }
        public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            GameObject g = new GameObject("One shot audio");
            g.transform.position = position;
            AudioSource s = g.AddComponent<AudioSource>();
            s.clip = clip; s.volume = volume; s.Play();
            Object.Destroy(g, clip != null ? clip.length * Math.Max(Time.timeScale, 0.01f) : 0);
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps its parameters and the current state's name. Its controller is data that the
    /// scene gives: the state that an integer parameter's value ("State=1") or a trigger ("Trigger")
    /// enters; a value or trigger it does not list leaves the state as it is.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        readonly Dictionary<AvatarIKGoal, (Vector3 pos, Quaternion rot, float posWeight, float rotWeight)> ik = new Dictionary<AvatarIKGoal, (Vector3, Quaternion, float, float)>();
        public Dictionary<string, string> controller = new Dictionary<string, string>();
        public string currentState = "Idle";

        public void SetInteger(string n, int v) { parameters[n] = v; Enter(n + "=" + v); }
        public void SetFloat(string n, float v) => parameters[n] = v;
        public void SetBool(string n, bool v) => parameters[n] = v ? 1 : 0;
        /// <summary>
        /// A trigger enters its state at once or is dropped, unlike Unity, where a trigger stays
        /// set until a transition uses it.
        /// </summary>
        public void SetTrigger(string n) => Enter(n);
        void Enter(string condition) { if (controller.TryGetValue(condition, out string state)) currentState = state; }
        public int GetInteger(string n) => parameters.TryGetValue(n, out float v) ? (int)v : 0;
        /// <summary>
        /// The layer argument is ignored and one state serves every layer, unlike Unity, which
        /// keeps a state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = currentState };
        bool inIKPass;
        /// <summary>The IK pass after Update: OnAnimatorIK runs on the scripts on the animator's
        /// object, and IK goals set at any other time are ignored.</summary>
        internal static void IKPassAll()
        {
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
            {
                if (!a.enabled) continue;
                a.inIKPass = true;
                foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>())
                    if (mb.enabled && mb.started) Engine.Call(mb, "OnAnimatorIK", new object[] { 0 });
                a.inIKPass = false;
            }
        }
        public void SetIKPosition(AvatarIKGoal g, Vector3 p) { if (!inIKPass) return; var v = IK(g); v.pos = p; ik[g] = v; }
        public void SetIKRotation(AvatarIKGoal g, Quaternion r) { if (!inIKPass) return; var v = IK(g); v.rot = r; ik[g] = v; }
        public void SetIKPositionWeight(AvatarIKGoal g, float w) { if (!inIKPass) return; var v = IK(g); v.posWeight = w; ik[g] = v; }
        public void SetIKRotationWeight(AvatarIKGoal g, float w) { if (!inIKPass) return; var v = IK(g); v.rotWeight = w; ik[g] = v; }
        public Vector3 GetIKPosition(AvatarIKGoal g) => IK(g).pos;
        public Quaternion GetIKRotation(AvatarIKGoal g) => IK(g).rot;
        public float GetIKPositionWeight(AvatarIKGoal g) => IK(g).posWeight;
        (Vector3 pos, Quaternion rot, float posWeight, float rotWeight) IK(AvatarIKGoal g) => ik.TryGetValue(g, out var v) ? v : (Vector3.zero, Quaternion.identity, 0f, 0f);
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight towards its destination at its speed; there is no nav mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool updateRotation = true;
        public bool isStopped;
        public Vector3 velocity;
        Vector3 target;
        bool hasPath;
        int pendingFrame = -1;

        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
        public bool SetDestination(Vector3 d)
        {
            if (!hasPath || target != d) pendingFrame = Time.frameCount;
            target = d; hasPath = true;
            return true;
        }
        /// <summary>A new destination's path is worked out by the next frame.</summary>
        public bool pathPending => hasPath && pendingFrame == Time.frameCount;
        public float remainingDistance => hasPath && !pathPending ? Vector3.Distance(transform.position, target) : 0f;
        public void Stop() { isStopped = true; velocity = Vector3.zero; }
        public void Resume() => isStopped = false;

        internal static void StepAll()
        {
            foreach (NavMeshAgent a in Object.FindObjectsOfType<NavMeshAgent>())
                if (a.enabled) a.Step();
        }
        void Step()
        {
            if (!hasPath || isStopped || pathPending) { velocity = Vector3.zero; return; }
            Vector3 to = target - transform.position;
            float dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 1e-4f)) { velocity = Vector3.zero; return; }
            float step = Math.Min(speed * Time.deltaTime, dist - Math.Min(stoppingDistance, dist));
            // Velocity jumps straight to full speed and the agent faces its direction at once,
            // unlike Unity's agent, which speeds up and turns at its acceleration and
            // angularSpeed.
            velocity = to / dist * speed;
            transform.position += to / dist * step;
            Vector3 flat = new Vector3(to.x, 0, to.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
