// Stands in for the Unity engine's player loop; the host API (Step, PressKey, ReleaseKey, SendApplicationPause, Reset).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>Runs frames and sends the Unity messages (found by name, any access) to project behaviours.</summary>
    public static class EngineLoop {
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame: Start on new behaviours, Update, trail points, deferred Destroys, key-downs cleared.</summary>
        public static void Step(float deltaTime) {
            Time.Advance(deltaTime);
            var behaviours = GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && Runs(b))) {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && Runs(b))) Send(b, "Update");
            foreach (var trail in Object.FindObjectsOfType<TrailRenderer>().Where(t => t.emitting)) trail.points.Add(trail.transform.position);
            foreach (var o in pendingDestroys.ToList()) Object.DestroyImmediate(o);
            pendingDestroys.Clear();
            Input.EndFrame();
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.isActiveAndEnabled;

        public static void PressKey(KeyCode key) => Input.Press(key);
        public static void ReleaseKey(KeyCode key) => Input.Release(key);

        public static void SendApplicationPause(bool paused) {
            foreach (var b in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Send(b, "OnApplicationPause", paused);
        }

        /// <summary>Destroys every object and clears time, input and PlayerPrefs (read again from the file).</summary>
        public static void Reset() {
            foreach (var g in GameObject.all.ToList()) Object.DestroyImmediate(g);
            pendingDestroys.Clear();
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Reload();
        }

        /// <summary>Awake (once) and OnEnable for a component on an object active in the hierarchy.</summary>
        internal static void Wake(Component c) {
            if (!c.awoken) {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour { enabled: true }) Send(c, "OnEnable");
        }

        internal static void Unwake(Component c, bool wasActive) {
            if (!c.awoken) return;
            if (wasActive && c is Behaviour { enabled: true }) Send(c, "OnDisable");
            Send(c, "OnDestroy");
        }

        /// <summary>Sends what follows from a change of activeInHierarchy.</summary>
        internal static void Changed(GameObject g, bool wasActive) {
            if (g.activeInHierarchy && !wasActive) Activate(g);
            else if (!g.activeInHierarchy && wasActive) Deactivate(g);
        }

        internal static void Activate(GameObject g) {
            foreach (var c in g.components.ToList()) Wake(c);
            foreach (var child in g.transform.children.ToList()) if (child.gameObject.active) Activate(child.gameObject);
        }

        static void Deactivate(GameObject g) {
            foreach (var c in g.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList()) Send(c, "OnDisable");
            foreach (var child in g.transform.children.ToList()) if (child.gameObject.active) Deactivate(child.gameObject);
        }

        /// <summary>Calls the named method of a project type (not of the stand-in) if it has one.</summary>
        internal static void Send(Object target, string message, params object[] args) {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method)) {
                var types = args.Select(a => a.GetType()).ToArray();
                for (var t = type; method is null && t.Namespace?.StartsWith("UnityEngine") != true; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, types, null);
                messages[(type, message)] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

}
