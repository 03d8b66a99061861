// Stand-in for the part of Unity that runs a scene (not Unity's code): the frame loop that the host
// example and the tests drive. Each frame: time, input, the Java side's answers, Start, Update,
// invokes, coroutines, tweens, physics, then the destroys. Messages are found by name whatever
// their access; an exception in one is logged and the frame goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool hold;
        static KeyCode key;

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool QuitRequested { get { return Application.quit; } }

        /// <summary>Holds the screen down (a tap on the screen, not on a button) from the next frame on.</summary>
        public static void Hold(bool down) { hold = down; }

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode k) { key = k; }

        /// <summary>Presses a button as a tap on it would: it becomes the selected object and its
        /// click runs. False where the button is hidden or not interactable.</summary>
        public static bool Click(Button button)
        {
            if (button == null || !button.isActiveAndEnabled || !button.interactable) return false;
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(button.gameObject);
            try { button.Press(); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        /// <summary>Where PlayerPrefs keeps its file.</summary>
        public static void SetDataPath(string path) { Application.persistentDataPath = path; }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Application.quit; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Input.wasHeld = Input.held;
            Input.held = hold;
            Input.keyDown = key;
            key = KeyCode.None;
            if (Input.GetMouseButtonDown(0) && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(null);
            AndroidJavaObject.Deliver();
            var live = Behaviours();
            foreach (var b in live.Where(b => !b.started))
            {
                if (!b.isActiveAndEnabled || b.pendingDestroy) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.started))
            {
                if (b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            }
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time + 1e-4f < inv.due) continue;
                if (inv.repeat >= 0) inv.due += inv.repeat; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
            foreach (var co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else StepCoroutine(co);
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            // Physics advances here once a frame by the frame's delta, after Update, invokes and
            // coroutines have run, while Unity steps physics on its fixed timestep, zero or more
            // times a frame, before Update.
            Physics.Step(Time.deltaTime);
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in queue) DestroyNow(o);
        }

        /// <summary>A scene reset: every object not marked DontDestroyOnLoad goes (all of them where
        /// keepPersistent is false, as in a new process), with the frame loop's queues, the tweens,
        /// the input and the log.</summary>
        public static void Reset(bool keepPersistent = true)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !(o.persistent && keepPersistent)).ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            DG.Tweening.DOTween.KillAll();
            Physics.Reset();
            AndroidJavaObject.Reset();
            Application.quit = false;
            hold = Input.held = Input.wasHeld = false;
            Debug.lines.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        internal static void StepCoroutine(Coroutine co)
        {
            var w = co.waitingOn;
            if (w is WaitForSeconds && Time.time + 1e-4f < co.waitUntil) return;
            if (w is CustomYieldInstruction && ((CustomYieldInstruction)w).keepWaiting) return;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            // A yielded value other than WaitForSeconds or a CustomYieldInstruction lets the
            // routine go on next frame. So a yielded IEnumerator is never run, and a yielded
            // Coroutine is not waited for, unlike Unity, which runs either to its end before
            // resuming.
            co.waitingOn = co.routine.Current;
            if (co.waitingOn is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)co.waitingOn).seconds;
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            c.EngineAwake();
            if (c is MonoBehaviour) Call(c, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Awake(c);
            foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void EnterScene(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (var child in go.transform.children) EnterScene(child.gameObject);
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject)
            {
                var go = (GameObject)o;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (o is Component)
            {
                var c = (Component)o;
                if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }
    }
}
