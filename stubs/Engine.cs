// Stand-in for the Unity engine's player loop: messages by name, the frame loop that the host
// drives, destroying, instantiating and scene loading; not a port of Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does between the scripts: the host (a start program, a test) builds objects,
    /// then calls Step or Frame.
    /// </summary>
    public static class Engine
    {
        public const int FrameRate = 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool creatingAssets;
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool inFrame;

        internal static bool InFrame => inFrame;

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => g.InScene).ToList();

        static List<Component> LiveComponents() =>
            LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

        /// <summary>A prefab: an object kept out of the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool wasCreatingAssets = creatingAssets;
            creatingAssets = true;
            var prefab = new GameObject(name) { isPrefab = true };
            build(prefab);
            creatingAssets = wasCreatingAssets;
            return prefab;
        }

        /// <summary>
        /// Makes objects as a scene load does: their serialized fields are set first, then each
        /// gets Awake and OnEnable.
        /// </summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            creatingAssets = true;
            build();
            creatingAssets = false;
            List<GameObject> made = objects.Skip(first).Where(g => !g.transform.root.gameObject.isPrefab).ToList();
            foreach (GameObject go in made) go.isAsset = false;
            foreach (GameObject go in made.Where(g => g.transform.parent == null)) Refresh(go);
        }

        /// <summary>Runs frames for that many seconds of real time.</summary>
        public static void Step(float seconds)
        {
            int frames = (int)Math.Round(seconds * FrameRate);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            // Each frame advances a fixed 1/60 s, so Time.deltaTime is always that value; in Unity
            // it is the measured length of the last frame and varies.
            Time.Advance(1f / FrameRate);
            inFrame = true;
            List<Component> live = LiveComponents();
            foreach (Component c in live)
                if (!c.started && c.enabledCalled && IsLive(c))
                {
                    c.started = true;
                    Send(c, "Start");
                }
            // Physics runs once per frame over that same 1/60 s, while Unity steps it on its fixed
            // timestep, 0.02 s by default, zero or more times in a frame.
            Physics2D.Simulate(Time.deltaTime);
            foreach (Component c in live)
                if (c.started && IsLive(c)) Send(c, "Update");
            Coroutine.Tick();
            foreach (Component c in live)
                if (c.started && IsLive(c)) Send(c, "LateUpdate");
            inFrame = false;
            Input.EndFrame();
            Flush();
        }

        /// <summary>Destroys what was destroyed, then loads the scene that was asked for.</summary>
        public static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                Object target = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(target);
            }
            SceneManager.LoadPending();
        }

        /// <summary>Sends OnApplicationQuit, as the engine does when the player quits.</summary>
        public static void Quit()
        {
            // Only OnApplicationQuit is sent, and every object stays live afterwards; in Unity,
            // quitting goes on to disable and destroy the objects, sending OnDisable and
            // OnDestroy.
            foreach (Component c in LiveComponents()) Send(c, "OnApplicationQuit");
        }

        /// <summary>Destroys every object, prefabs and kept objects too, for a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => !g.destroyed && g.transform.parent == null).ToList())
                DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            Coroutine.Clear();
            Time.Reset();
            Input.EndTouch();
            Input.EndFrame();
            SceneManager.Reset();
            QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
            Social.Reset();
        }

        internal static void QueueDestroy(Object target)
        {
            if (!destroyQueue.Contains(target)) destroyQueue.Add(target);
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in LiveObjects().Where(g => g.transform.parent == null && !g.keepOnLoad))
                DestroyNow(go);
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                List<Transform> hierarchy = go.transform.Hierarchy().ToList();
                foreach (Component c in hierarchy.SelectMany(t => t.gameObject.components).ToList())
                    Retire(c);
                foreach (Transform t in hierarchy)
                {
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.SetParent(null, false);
            }
            else if (target is Component c && !(c is Transform))
            {
                Retire(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                target.destroyed = true;
            }
        }

        static bool IsLive(Component c) =>
            !c.destroyed && c.gameObject.InScene && c.gameObject.activeInHierarchy && c.IsEnabled;

        /// <summary>OnDisable once for each OnEnable.</summary>
        static void SendOnDisable(Component c)
        {
            if (!c.enabledCalled) return;
            c.enabledCalled = false;
            Send(c, "OnDisable");
        }

        /// <summary>What a component gets as it is destroyed: OnDisable, its coroutines ended, OnDestroy.</summary>
        static void Retire(Component c)
        {
            SendOnDisable(c);
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.awoken) Send(c, "OnDestroy");
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.transform.Hierarchy().SelectMany(t => t.gameObject.components).ToList())
                Refresh(c);
        }

        /// <summary>
        /// Brings a component in line with its object: Awake once its object is active in a scene,
        /// OnEnable or OnDisable as it becomes live or not; coroutines end with the object.
        /// </summary>
        internal static void Refresh(Component c)
        {
            if (c.destroyed) return;
            bool activeInScene = c.gameObject.InScene && c.gameObject.activeInHierarchy;
            if (activeInScene && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (IsLive(c) && !c.enabledCalled)
            {
                c.enabledCalled = true;
                Send(c, "OnEnable");
            }
            else if (!IsLive(c))
            {
                SendOnDisable(c);
                if (!activeInScene && c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>Calls the message by name, private ones too; what it throws is logged, as the engine does.</summary>
        internal static void Send(object target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message, args.Length);
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Sends a message to every component of an active object.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if (!go.activeInHierarchy || !go.InScene) return;
            foreach (Component c in go.components.ToList())
                if (!c.destroyed) Send(c, message, arg);
        }

        internal static Object Instantiate(Object original)
        {
            if (original is ScriptableObject asset)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(asset.GetType(), true);
                Inspector.CopyFields(asset, copy, new Dictionary<Object, Object>());
                copy.name = asset.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasCreatingAssets = creatingAssets;
            creatingAssets = true;
            GameObject clone = Clone(source, map);
            creatingAssets = wasCreatingAssets;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                Inspector.CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            foreach (Transform t in clone.transform.Hierarchy()) t.gameObject.isAsset = wasCreatingAssets;
            Refresh(clone);
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.Attach(copy);
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }
}
