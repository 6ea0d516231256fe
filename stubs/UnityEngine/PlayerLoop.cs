// Stand-in for Unity's player loop: MonoBehaviour messages, coroutines, invokes and destruction on a
// simulated clock. The host (stubs/Player, or a test) builds the scene and drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Frame advances a fixed clock, then runs Start for newly enabled scripts, Update, due
    /// invokes, coroutine steps and queued destruction in that order; Refresh and DestroyNow send
    /// Awake, OnEnable, OnDisable and OnDestroy as objects change state, and Reset sets all of it
    /// back, scripts' static fields included, to a first start.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal int steppedFrame;
        internal Coroutine waitingFor;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return PlayerLoop.StartCoroutine(this, (IEnumerator)PlayerLoop.Call(this, methodName, true), methodName);
        }
        /// <summary>
        /// Only the by-name overload exists here, while Unity also stops a coroutine by its
        /// IEnumerator or Coroutine and offers StopAllCoroutines.
        /// </summary>
        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(c => c.owner == this && c.methodName == methodName); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }
    }

    public static class PlayerLoop
    {
        class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

        /// <summary>
        /// Every frame lasts exactly 1/30 s here, so time and WaitForSeconds move in fixed steps,
        /// whereas in Unity the frame time follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static Dictionary<FieldInfo, object> initialStatics;

        internal static float time;
        internal static int frame;

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(go => go); }
        internal static void Register(GameObject go) { scene.Add(go); }

        // A fresh start of the player: the scene emptied, the clock at zero, PlayerPrefs read again from
        // disk, the scripts' static fields back to their first values, as a new process has them.
        public static void Reset()
        {
            // The old scene goes with its process: no messages reach it.
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            scene.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Input.touches = new Touch[0];
            time = 0; frame = 0;
            PlayerPrefs.Load();
            ResetScriptStatics();
        }

        // The scripts' static fields back to the values they had before the first start.
        static void ResetScriptStatics()
        {
            Assembly scripts = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
            if (scripts == null) return;
            if (initialStatics == null)
            {
                var types = scripts.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
                foreach (Type t in types) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                initialStatics = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
            }
            foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
        }

        // The host's scene, in the prefab format of Resources: each root line is an object of the scene.
        public static void LoadScene(string text)
        {
            foreach (GameObject root in Prefab.Parse(text, "scene")) Prefab.Clone(root, null, false, root.name);
        }

        // Runs one frame: Start, Update, invokes, coroutines, then destruction at the end of the frame.
        public static void Frame()
        {
            frame++;
            time += FrameTime;
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.onEnabledCalled && !b.started))
            {
                mb.started = true;
                if (mb.onEnabledCalled) Call(mb, "Start", false);
            }
            // No FixedUpdate or LateUpdate is ever sent in this stub, though Unity calls both
            // (FixedUpdate on its own fixed step).
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.started))
                if (mb.onEnabledCalled) Call(mb, "Update", false);
            foreach (Invocation inv in invokes.Where(i => i.time <= time + 1e-4f).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.time += inv.repeat; else invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method, true); else invokes.Remove(inv);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.steppedFrame == frame || (c.waitingFor != null && !c.waitingFor.done) || time < c.resumeAt - 1e-4f) continue;
                c.waitingFor = null;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Object obj in destroyQueue.ToList())
            {
                destroyQueue.Remove(obj);
                if (obj) DestroyNow(obj);
            }
        }

        public static void Wait(float seconds)
        {
            float end = time + seconds;
            do Frame(); while (time < end - 1e-4f);
        }

        // A message of the host (e.g. OnApplicationPause) to every active script.
        public static void SendToScripts(string methodName, object argument)
        {
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.onEnabledCalled)) Call(mb, methodName, false, argument);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return scene.ToList().Where(go => go).SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());
        }

        // Calls a method of a script by name, private ones too; an exception is logged as Unity logs it.
        internal static object Call(MonoBehaviour target, string methodName, bool required, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName, args.Length);
            if (method == null)
            {
                if (required) Debug.LogError("Trying to call method " + target.GetType().Name + "." + methodName + " that does not exist.");
                return null;
            }
            try
            {
                object result = method.Invoke(target, args);
                if (methodName == "Start" && result is IEnumerator routine) target.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static MethodInfo FindMethod(Type type, string methodName, int argCount)
        {
            string key = type.FullName + "." + methodName + "/" + argCount;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == argCount);
                methods[key] = found;
            }
            return found;
        }

        // Brings the scripts under go in line with their active and enabled state: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject go)
        {
            if (!go || go.isAsset) return;
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", false);
                }
                bool on = active && mb.enabled && mb;
                if (on && !mb.onEnabledCalled)
                {
                    mb.onEnabledCalled = true;
                    Call(mb, "OnEnable", false);
                }
                else if (!on && mb.onEnabledCalled)
                {
                    mb.onEnabledCalled = false;
                    Call(mb, "OnDisable", false);
                }
                if (!active) StopCoroutines(c => c.owner == mb);
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine to its next yield; a yielded IEnumerator runs nested, a Coroutine is waited for.
        static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingFor = yielded as Coroutine;
                c.resumeAt = yielded is WaitForSeconds wait ? time + wait.seconds : time;
                return;
            }
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(match)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                scene.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb)
                {
                    if (mb.onEnabledCalled) { mb.onEnabledCalled = false; Call(mb, "OnDisable", false); }
                    if (mb.awoken) Call(mb, "OnDestroy", false);
                    StopCoroutines(c => c.owner == mb);
                    CancelInvokes(mb, null);
                }
                component.destroyed = true;
                // A Transform is only flagged as destroyed and stays on its object, whereas Unity
                // refuses to destroy a Transform and logs an error.
                if (!(component is Transform)) component.go.components.Remove(component);
            }
            else obj.destroyed = true;
        }
    }
}
