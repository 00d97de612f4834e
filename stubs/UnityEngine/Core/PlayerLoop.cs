// Stand-in of the Unity engine (the player loop): the host's API to build scenes and run frames, and the life-cycle messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal const double TimeEpsilon = 1e-4;

        internal sealed class MessageSet
        {
            internal MethodInfo awake;
            internal MethodInfo onEnable;
            internal MethodInfo start;
            internal MethodInfo update;
            internal MethodInfo onGUI;
            internal MethodInfo onDisable;
            internal MethodInfo onDestroy;
            internal int order;
        }

        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour owner;
            internal readonly string methodName;
            internal readonly MethodInfo method;
            internal readonly double time;

            internal PendingInvoke(MonoBehaviour owner, string methodName, MethodInfo method, double time)
            {
                this.owner = owner;
                this.methodName = methodName;
                this.method = method;
                this.time = time;
            }
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, MessageSet> messageCache = new Dictionary<Type, MessageSet>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Comparer<Component> executionOrder = Comparer<Component>.Create(CompareOrder);
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Component> updated = new List<Component>();
        static readonly List<Component> pendingStarts = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Object> toDestroy = new List<Object>();
        static string pendingScene;
        internal static int suspendWake;

        public static bool QuitRequested { get; set; }

        public static string ActiveScene { get; private set; } = "";

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("Scene not registered: " + name);
            }
            pendingScene = null;
            foreach (GameObject go in RootGameObjects())
            {
                if (!go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Purge();
            ActiveScene = name;
            suspendWake++;
            try
            {
                build();
            }
            finally
            {
                suspendWake--;
            }
            List<Component> all = new List<Component>();
            foreach (GameObject go in RootGameObjects())
            {
                if (go.activeSelfValue)
                {
                    CollectActive(go, all);
                }
            }
            WakeInOrder(all);
        }

        public static void Frame()
        {
            Time.Advance();
            RunStarts();
            foreach (Component c in updated.ToArray())
            {
                if (c.started && c.enableSent && !c.destroyed)
                {
                    Send(c, Messages(c).update);
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy)
                {
                    co.Finish();
                }
                else if (co.Ready())
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(co => co.finished);
            foreach (PendingInvoke call in invokes.ToArray())
            {
                if (call.owner.destroyed)
                {
                    invokes.Remove(call);
                }
                else if (Time.exactTime + TimeEpsilon >= call.time && invokes.Remove(call))
                {
                    Send(call.owner, call.method);
                }
            }
            GUI.Labels.Clear();
            // OnGUI runs once per frame here, while Unity calls it once per GUI event, often
            // several times a frame.
            foreach (Component c in updated.ToArray())
            {
                if (c.started && c.enableSent && !c.destroyed)
                {
                    Send(c, Messages(c).onGUI);
                }
            }
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            Purge();
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
        }

        public static GameObject[] AllGameObjects()
        {
            return gameObjects.FindAll(go => !go.destroyed).ToArray();
        }

        public static GameObject[] RootGameObjects()
        {
            return gameObjects.FindAll(go => !go.destroyed && go.transform.parentTransform is null).ToArray();
        }

        public static void Reset()
        {
            foreach (GameObject go in RootGameObjects())
            {
                DestroyNow(go);
            }
            toDestroy.Clear();
            Purge();
            coroutines.Clear();
            invokes.Clear();
            pendingStarts.Clear();
            pendingScene = null;
            ActiveScene = "";
            QuitRequested = false;
            Time.Reset();
            Input.ResetFrame();
        }

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name))
            {
                pendingScene = name;
            }
            else
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            }
        }

        internal static void QueueDestroy(Object o)
        {
            if (!o.destroyed && !o.doomed)
            {
                o.doomed = true;
                toDestroy.Add(o);
            }
        }

        internal static void Register(Component c)
        {
            MessageSet m = Messages(c);
            if (m.update != null || m.onGUI != null)
            {
                int index = updated.BinarySearch(c, executionOrder);
                updated.Insert(index < 0 ? ~index : index, c);
            }
            if (c is Collider collider)
            {
                Physics.colliders.Add(collider);
            }
        }

        internal static void Wake(GameObject root)
        {
            if (suspendWake > 0 || root.destroyed || !root.activeInHierarchy)
            {
                return;
            }
            List<Component> all = new List<Component>();
            CollectActive(root, all);
            WakeInOrder(all);
        }

        static void WakeInOrder(List<Component> all)
        {
            all.Sort(executionOrder);
            foreach (Component c in all)
            {
                WakeComponent(c);
            }
        }

        internal static void WakeComponent(Component c)
        {
            if (suspendWake > 0 || c.destroyed || !c.go.activeInHierarchy)
            {
                return;
            }
            MessageSet m = Messages(c);
            if (!c.awoken)
            {
                c.awoken = true;
                if (m.start != null || m.update != null || m.onGUI != null)
                {
                    pendingStarts.Add(c);
                }
                else
                {
                    c.started = true;
                }
                Send(c, m.awake);
            }
            if (!c.enableSent && (!(c is Behaviour b) || b.enabledValue) && !c.destroyed && c.go.activeInHierarchy)
            {
                c.enableSent = true;
                Send(c, m.onEnable);
            }
        }

        internal static void Deactivate(GameObject root)
        {
            List<Component> all = new List<Component>();
            CollectActive(root, all);
            foreach (Component c in all)
            {
                (c as MonoBehaviour)?.StopAllCoroutines();
                if (c.enableSent)
                {
                    c.enableSent = false;
                    Send(c, Messages(c).onDisable);
                }
            }
        }

        static void CollectActive(GameObject go, List<Component> all)
        {
            all.AddRange(go.components);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.go.activeSelfValue)
                {
                    CollectActive(child.go, all);
                }
            }
        }

        static void CollectAll(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectAll(child.go, all);
            }
        }

        static void RunStarts()
        {
            while (true)
            {
                List<Component> ready = pendingStarts.FindAll(c => c.destroyed || c.enableSent);
                if (ready.Count == 0)
                {
                    return;
                }
                pendingStarts.RemoveAll(c => c.destroyed || c.enableSent);
                ready.Sort(executionOrder);
                foreach (Component c in ready)
                {
                    if (c.destroyed || c.started || Doomed(c))
                    {
                        continue;
                    }
                    if (!c.enableSent)
                    {
                        pendingStarts.Add(c);
                        continue;
                    }
                    c.started = true;
                    Send(c, Messages(c).start);
                }
            }
        }

        static bool Doomed(Component c)
        {
            for (Transform t = c.transform; !(t is null); t = t.parentTransform)
            {
                if (t.go.doomed)
                {
                    return true;
                }
            }
            return c.doomed;
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                List<GameObject> all = new List<GameObject>();
                CollectAll(go, all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed)
                        {
                            Send(c, Messages(c).onDestroy);
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        (c as MonoBehaviour)?.StopAllCoroutines();
                        c.destroyed = true;
                    }
                }
                go.transform.AttachTo(null);
            }
            else if (o is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                    return;
                }
                if (c.enableSent)
                {
                    c.enableSent = false;
                    Send(c, Messages(c).onDisable);
                }
                (c as MonoBehaviour)?.StopAllCoroutines();
                if (c.awoken)
                {
                    Send(c, Messages(c).onDestroy);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void Purge()
        {
            gameObjects.RemoveAll(go => go.destroyed);
            updated.RemoveAll(c => c.destroyed);
            pendingStarts.RemoveAll(c => c.destroyed);
            Physics.colliders.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(co => co.finished || co.owner.destroyed);
            invokes.RemoveAll(call => call.owner.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            owner.running.Add(co);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void SendAwakeAndEnable(Object o)
        {
            MessageSet m = Messages(o);
            Send(o, m.awake);
            Send(o, m.onEnable);
        }

        internal static void Send(Object target, MethodInfo method)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                // Any message or invoked method that returns an IEnumerator runs as a coroutine
                // here, while Unity does this for Start but not for Awake, Update or OnGUI.
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            Debug.LogException(e);
        }

        internal static MessageSet Messages(Object o)
        {
            Type type = o.GetType();
            if (messageCache.TryGetValue(type, out MessageSet m))
            {
                return m;
            }
            // Only these seven messages are ever sent, while Unity also sends FixedUpdate,
            // LateUpdate, OnApplicationQuit, collision and trigger messages and others.
            m = new MessageSet
            {
                awake = FindMessage(type, "Awake"),
                onEnable = FindMessage(type, "OnEnable"),
                start = FindMessage(type, "Start"),
                update = FindMessage(type, "Update"),
                onGUI = FindMessage(type, "OnGUI"),
                onDisable = FindMessage(type, "OnDisable"),
                onDestroy = FindMessage(type, "OnDestroy"),
                order = type.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0
            };
            messageCache[type] = m;
            return m;
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == 0)
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo found))
            {
                found = FindMessage(type, name);
                methodCache[(type, name)] = found;
            }
            return found;
        }

        static int CompareOrder(Component a, Component b)
        {
            int byOrder = Messages(a).order.CompareTo(Messages(b).order);
            // Equal orders fall back to creation order here, while Unity leaves the order of
            // scripts with the same execution order undefined.
            return byOrder != 0 ? byOrder : a.id.CompareTo(b.id);
        }
    }
}
