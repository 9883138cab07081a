// Stand-in for the Unity engine's player loop: sends the MonoBehaviour messages, runs coroutines,
// clones objects for Instantiate, and gives the host (example/ and tests) a frame loop and a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        /// <summary>Simulated seconds per frame, before Time.timeScale.</summary>
        public static float FixedStep = 1f / 30f;
        internal static int frameCount;

        internal static void Register(GameObject obj)
        {
            objects.Add(obj);
        }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        internal static Component CreateComponent(GameObject owner, Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = owner;
            owner.components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null) behaviours.Add(behaviour);
            return component;
        }

        /// <summary>Awake then OnEnable for new components of an object active in the hierarchy.</summary>
        internal static void WakeUp(GameObject obj, List<Component> components)
        {
            if (!obj.activeInHierarchy) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                if (behaviour.destroyed || behaviour.awoken) continue;
                behaviour.awoken = true;
                SendMessage(behaviour, "Awake");
                if (behaviour.enabled && !behaviour.destroyed) SendMessage(behaviour, "OnEnable");
            }
        }

        static void Collect(GameObject obj, List<GameObject> list)
        {
            list.Add(obj);
            foreach (var child in obj.transform.children.ToArray()) Collect(child.gameObject, list);
        }

        /// <summary>Applies a change of active state or parent, then sends Awake, OnEnable and OnDisable as
        /// the objects of the subtree become active or inactive in the hierarchy.</summary>
        internal static void ChangeActivity(GameObject root, Action change)
        {
            var subtree = new List<GameObject>();
            Collect(root, subtree);
            var before = subtree.Select(o => o.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                var obj = subtree[i];
                bool now = obj.activeInHierarchy;
                if (now == before[i]) continue;
                if (now)
                {
                    foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (!behaviour.awoken)
                        {
                            behaviour.awoken = true;
                            SendMessage(behaviour, "Awake");
                        }
                        if (behaviour.enabled && obj.activeInHierarchy) SendMessage(behaviour, "OnEnable");
                    }
                }
                else
                {
                    foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
                    {
                        foreach (var co in coroutines.Where(c => c.owner == behaviour)) co.done = true;
                        if (behaviour.enabled && behaviour.awoken) SendMessage(behaviour, "OnDisable");
                    }
                }
            }
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            MethodInfo method;
            if (messageCache.TryGetValue((type, message), out method)) return method;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null) break;
            }
            messageCache[(type, message)] = method;
            return method;
        }

        /// <summary>Calls a message by reflection; an exception is logged as an error, as Unity does.</summary>
        internal static void SendMessage(MonoBehaviour behaviour, string message)
        {
            var method = FindMessage(behaviour.GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (var obj in objects)
            {
                if (!obj.activeInHierarchy) continue;
                if (obj is T) return (T)(Object)obj;
                foreach (var component in obj.components)
                {
                    if (component is T) return (T)(Object)component;
                }
            }
            return null;
        }

        internal static void Destroy(Object target)
        {
            if (ReferenceEquals(target, null) || target.destroyed) return;
            var root = target as GameObject;
            // Only a GameObject is torn down here, and at once. Destroy on a component does
            // nothing in this stub, while Unity removes that component. Unity also waits until the
            // end of the current frame before destroying anything, whereas this stub destroys
            // immediately.
            if (root == null) return;
            var subtree = new List<GameObject>();
            Collect(root, subtree);
            foreach (var obj in subtree)
            {
                bool wasActive = obj.activeInHierarchy;
                foreach (var c in obj.components.ToArray())
                {
                    var behaviour = c as MonoBehaviour;
                    if (behaviour != null && wasActive && behaviour.enabled && behaviour.awoken) SendMessage(behaviour, "OnDisable");
                    DestroyComponent(c);
                }
            }
            foreach (var obj in subtree)
            {
                obj.destroyed = true;
                objects.Remove(obj);
            }
            var parent = root.transform.parent;
            if (parent != null) parent.children.Remove(root.transform);
        }

        static void DestroyComponent(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                foreach (var co in coroutines.Where(c => c.owner == behaviour)) co.done = true;
                if (behaviour.awoken) SendMessage(behaviour, "OnDestroy");
                behaviours.Remove(behaviour);
            }
            component.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original)
        {
            // A component passed as original throws an InvalidCastException here. Unity accepts a
            // component, clones its whole GameObject and returns the copy of that component.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CloneObject(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    Serialization.CopyFields(pair.Key, pair.Value, map);
            }
            var created = new List<GameObject>();
            Collect(clone, created);
            foreach (var obj in created) WakeUp(obj, obj.components);
            return clone;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, source.activeSelf);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.localPosition = source.transform.localPosition;
            foreach (var component in source.components)
            {
                if (component is Transform) continue;
                map[component] = CreateComponent(clone, component.GetType());
            }
            foreach (var child in source.transform.children)
            {
                var childClone = CloneObject(child.gameObject, map);
                childClone.transform.parent = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var current = top.Current;
                var nested = current as IEnumerator;
                if (nested != null)
                {
                    co.stack.Push(nested);
                    continue;
                }
                // Any yielded value that is not an IEnumerator resumes on the next Step, whether
                // it is null, a Coroutine, WaitForEndOfFrame or WaitForFixedUpdate. In Unity,
                // WaitForEndOfFrame resumes later in the same frame, and yielding a Coroutine
                // waits until that coroutine has finished.
                co.resumeFrame = frameCount + 1;
                var seconds = current as WaitForSeconds;
                co.resumeAt = seconds != null ? Time.time + seconds.seconds : 0f;
                return;
            }
        }

        // ---- Frame loop ----

        /// <summary>Makes Input.GetKeyUp true for this key during the next frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            keysUp.Add(key);
        }

        /// <summary>One frame: time advances, then pending Starts, Updates and due coroutines run.</summary>
        public static void Step()
        {
            frameCount++;
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.started || behaviour.destroyed || !behaviour.awoken || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                SendMessage(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.started && !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    SendMessage(behaviour, "Update");
            }
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || frameCount < co.resumeFrame || Time.time + 1e-4f < co.resumeAt) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            keysUp.Clear();
        }

        /// <summary>Runs frames until that much simulated time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FixedStep - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Destroys every scene object and empties the Resources registry, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var obj in objects.ToArray())
            {
                if (!obj.destroyed && obj.transform.parent == null) Destroy(obj);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            keysUp.Clear();
            Resources.Clear();
            Application.ClearCallbacks();
            Time.time = 0;
            Time.timeScale = 1;
            frameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int resumeFrame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
