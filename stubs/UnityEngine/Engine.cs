// Stand-in for Unity's player loop: the frame, the script lifecycle and messages, deferred destroys. The host drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();

        /// <summary>Raised each frame after Update, before coroutines and LateUpdate, with deltaTime.</summary>
        public static event Action<float> FrameTick;

        /// <summary>One frame: a fixed step of 1/60 s (FixedUpdate, 2D physics messages), then Update,
        /// coroutines, LateUpdate and the destroys asked for during the frame.</summary>
        public static void Frame()
        {
            Input.BeginFrame();
            Time.Advance();
            RunStarts();
            // FixedUpdate runs exactly once per frame here; Unity runs it as many times as the
            // elapsed time needs, which can be zero or several.
            CallAll(m => m.FixedUpdate);
            Physics2D.Step();
            RunStarts();
            CallAll(m => m.Update);
            FrameTick?.Invoke(Time.deltaTime);
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
                if (!coroutines[i].done && coroutines[i].Ready) coroutines[i].Advance();
            CallAll(m => m.LateUpdate);
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue) Object.DestroyImmediate(o);
            }
            Input.EndFrame();
            coroutines.RemoveAll(c => c.done);
            gameObjects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        /// <summary>Runs a stand-in's answer on the next frame, as an SDK answers later.</summary>
        internal static void Later(Action answer)
        {
            Action<float> tick = null;
            tick = dt =>
            {
                FrameTick -= tick;
                answer();
            };
            FrameTick += tick;
        }

        /// <summary>Frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            double end = Time.timeExact + seconds;
            while (Time.timeExact < end - 1e-6) Frame();
        }

        /// <summary>Sends OnApplicationPause(paused) to the behaviours of active objects.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.inHierarchy)
                    Call(mb, FindMethod(mb.GetType(), "OnApplicationPause"), paused);
        }

        /// <summary>For tests: destroys every object at once and clears time, input, coroutines and log handlers.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray())
                if (go.transform.parent == null) DestroyGameObject(go);
            gameObjects.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingStart.Clear();
            Physics2D.Clear();
            Time.Clear();
            Input.Clear();
            Application.ClearLogHandlers();
        }

        internal sealed class Messages
        {
            internal MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
        }

        static readonly Dictionary<Type, Messages> messagesByType = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The most derived method of that name with at most one parameter, private ones and base classes' included.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Register(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!messagesByType.TryGetValue(t, out mb.messages))
                messagesByType[t] = mb.messages = new Messages
                {
                    Awake = FindMethod(t, "Awake"), OnEnable = FindMethod(t, "OnEnable"), Start = FindMethod(t, "Start"),
                    FixedUpdate = FindMethod(t, "FixedUpdate"), Update = FindMethod(t, "Update"), LateUpdate = FindMethod(t, "LateUpdate"),
                    OnDisable = FindMethod(t, "OnDisable"), OnDestroy = FindMethod(t, "OnDestroy"),
                };
            behaviours.Add(mb);
        }

        /// <summary>Calls a message; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(MonoBehaviour mb, MethodInfo m, object arg = null)
        {
            if (m == null) return;
            try
            {
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        /// <summary>Calls the named method on every behaviour of an active object, disabled ones too; returns how many had it.</summary>
        internal static int Send(GameObject go, string name, object arg)
        {
            int receivers = 0;
            if (!go.inHierarchy) return 0;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name);
                if (m == null) continue;
                receivers++;
                Call(mb, m, arg);
            }
            return receivers;
        }

        static void CallAll(Func<Messages, MethodInfo> pick)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = behaviours[i];
                MethodInfo m = pick(mb.messages);
                if (m != null && mb.started && mb.enableSent && !mb.destroyed && !DestroyPending(mb)) Call(mb, m);
            }
        }

        static bool DestroyPending(MonoBehaviour mb)
        {
            if (mb.destroyPending) return true;
            for (Transform t = mb.transform; t != null; t = t.parent)
                if (t.gameObject.destroyPending) return true;
            return false;
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in list)
                    if (!mb.started && mb.enableSent && !mb.destroyed)
                    {
                        mb.started = true;
                        // A Start that returns IEnumerator is only invoked and its enumerator
                        // dropped, so its body never runs; Unity runs such a Start as a coroutine.
                        Call(mb, mb.messages.Start);
                    }
            }
        }

        /// <summary>Awake once, then OnEnable if enabled on an active object.</summary>
        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, mb.messages.Awake);
            }
            if (mb.enabledValue && !mb.enableSent && mb.gameObject.inHierarchy && !mb.destroyed)
            {
                mb.enableSent = true;
                Call(mb, mb.messages.OnEnable);
                if (!mb.started) pendingStart.Add(mb);
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Call(mb, mb.messages.OnDisable);
        }

        /// <summary>Brings activeInHierarchy of go and its descendants up to date, sending Awake/OnEnable/OnDisable.</summary>
        internal static void UpdateActive(GameObject go)
        {
            Transform parent = go.transform.parent;
            Refresh(go, parent == null || parent.gameObject.inHierarchy);
        }

        static void Refresh(GameObject go, bool parentActive)
        {
            var changed = new List<GameObject>();
            Collect(go, parentActive, changed);
            foreach (GameObject g in changed)
            {
                bool now = g.inHierarchy;
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || g.inHierarchy != now) continue;
                    if (now) Activate(mb);
                    else
                    {
                        Deactivate(mb);
                        StopCoroutines(mb);
                    }
                }
            }
        }

        static void Collect(GameObject go, bool parentActive, List<GameObject> changed)
        {
            bool now = parentActive && go.activeSelf;
            if (go.destroyed || now == go.inHierarchy) return;
            go.inHierarchy = now;
            changed.Add(go);
            foreach (Transform child in go.transform.children)
                if (child.parent == go.transform) Collect(child.gameObject, now, changed);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)mb) c.done = true;
        }

        /// <summary>OnDisable for the active part, OnDestroy for each behaviour that woke, then the objects count as null.</summary>
        internal static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            Refresh(go, false);
            SendDestroy(go);
            go.transform.Attach(null);
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (mb.awoken) Call(mb, mb.messages.OnDestroy);
                    StopCoroutines(mb);
                }
            foreach (Transform child in go.transform.children.ToArray())
                SendDestroy(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb);
                if (mb.awoken) Call(mb, mb.messages.OnDestroy);
                StopCoroutines(mb);
            }
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }
    }
}
