// Stand-in for the Unity player loop: object life cycle, messages by name, frames, coroutines and 2D
// triggers. Host is the stand-in's own surface for the start and the tests (step, keys, build list, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // One frame at 30 FPS: the float just under 1/30, so that 1 / deltaTime reads 30.
        public const float Frame = 0.03333333f;

        /// <summary>The build list: scene name to the code that builds it.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static bool inFrame;
        static double clock;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
            public bool endOfFrame;
        }

        public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }

        public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

        public static void Step()
        {
            inFrame = true;
            frame++;
            Time.unscaledDeltaTime = Frame;
            Time.deltaTime = Frame * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            foreach (MonoBehaviour b in Live())
            {
                if (b.started || !IsLive(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once per step and sees the same deltaTime as Update. Unity
            // runs it zero or more times a frame at its fixed timestep.
            Broadcast("FixedUpdate");
            MoveBodies();
            CheckTriggers();
            Broadcast("Update");
            RunRoutines(false);
            Broadcast("LateUpdate");
            RunRoutines(true);
            DestroyDoomed();
            Input.down.Clear();
            Input.up.Clear();
            inFrame = false;
        }

        /// <summary>Ends the world: every object goes, without messages; the build list stays.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) MarkDestroyed(g);
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            frame = 0;
            clock = 0;
            Time.time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
        }

        internal static void LoadScene(string sceneName)
        {
            // The old scene goes and the new one is built within this call. Unity's
            // SceneManager.LoadScene finishes in the next frame.
            foreach (GameObject root in objects.Where(g => g.transform.parentTransform == null && !g.kept).ToList())
            {
                root.SetActive(false);
                MarkDestroyed(root);
            }
            objects.RemoveAll(g => g.destroyed);
            Scenes[sceneName]();
        }

        internal static void Destroy(Object target)
        {
            if (!doomed.Contains(target)) doomed.Add(target);
        }

        // Objects go at the end of the frame, as in Unity: a GameObject leaves the hierarchy first (OnDisable).
        static void DestroyDoomed()
        {
            foreach (Object target in doomed.ToList())
            {
                if (!(target is GameObject g))
                {
                    // A destroyed component stays in its object's list, so GetComponent can still
                    // return it, and it gets neither OnDisable nor OnDestroy. Unity removes it and
                    // sends both.
                    target.destroyed = true;
                    continue;
                }
                g.SetActive(false);
                g.transform.parentTransform?.children.Remove(g.transform);
                MarkDestroyed(g);
            }
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }

        // Sends Awake, OnEnable or OnDisable to each object whose place in the active hierarchy changed.
        internal static void Refresh(GameObject g)
        {
            bool now = g.activeInHierarchy;
            if (now != g.wasActive)
            {
                g.wasActive = now;
                foreach (Component c in g.components.ToArray())
                {
                    if (now) Awaken(c);
                    else if (c.enableSent) SendEnable((Behaviour)c, false);
                }
                if (!now)
                {
                    routines.RemoveAll(r => r.owner.gameObject == (object)g);
                    contacts.RemoveWhere(p => p.Item1.gameObject == (object)g || p.Item2.gameObject == (object)g);
                }
            }
            foreach (Transform child in g.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Awaken(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.enableSent && c.gameObject.activeInHierarchy) SendEnable(b, true);
        }

        // A disabled collider's contacts are forgotten, so enabling it again starts a new overlap.
        internal static void Forget(Behaviour b)
        {
            contacts.RemoveWhere(p => p.Item1 == (object)b || p.Item2 == (object)b);
        }

        internal static void SendEnable(Behaviour b, bool on)
        {
            b.enableSent = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        // The most derived declaration of the message, of any access, as Unity finds it.
        internal static MethodInfo FindMessage(Type type, string name, int arguments)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            }
            return messages[(type, name)] = found;
        }

        internal static void Send(Component c, string name, params object[] arguments)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo method = FindMessage(c.GetType(), name, arguments.Length);
            if (method == null) return;
            try
            {
                method.Invoke(c, arguments);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        /// <summary>Writes an exception to the log and goes on, as Unity does with one thrown by a script.</summary>
        public static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0].Trim());
        }

        static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(IsLive).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && IsLive(b)) Send(b, message);
        }

        static void MoveBodies()
        {
            foreach (GameObject g in objects.Where(o => o.activeInHierarchy).ToList())
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                // 2D bodies only drift at their velocity, with no gravity, drag or collisions.
                // Unity's Rigidbody2D falls under the default gravity.
                if (body != null && body.simulated) g.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                Rigidbody body3D = g.GetComponent<Rigidbody>();
                if (body3D == null) continue;
                if (body3D.useGravity) body3D.velocity += new Vector3(0, -9.81f * Time.deltaTime, 0);
                g.transform.position += body3D.velocity * Time.deltaTime;
            }
        }

        static void CheckTriggers()
        {
            List<BoxCollider2D> colliders = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<BoxCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!(pair.Item1.isTrigger || pair.Item2.isTrigger) || !Overlap(pair.Item1, pair.Item2)) continue;
                    now.Add(pair);
                    if (!contacts.Contains(pair)) entered.Add(pair);
                }
            }
            contacts = now;
            // Only OnTriggerEnter2D is sent, never Stay or Exit, and neither object needs a
            // Rigidbody2D. Unity requires one for trigger messages.
            foreach (var (a, b) in entered)
            {
                foreach (Component c in a.gameObject.components.ToArray()) Send(c, "OnTriggerEnter2D", b);
                foreach (Component c in b.gameObject.components.ToArray()) Send(c, "OnTriggerEnter2D", a);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            // The boxes are axis-aligned, with rotation and scale ignored.
            Vector2 pa = (Vector2)a.transform.position + a.offset, pb = (Vector2)b.transform.position + b.offset;
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return;
            }
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = inFrame ? frame : frame + 1;
            // Any other yielded value, a nested coroutine or WaitUntil included, just waits one
            // frame. Unity waits for it.
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.until = r.body.Current is WaitForSeconds wait ? clock + wait.seconds - 1e-4 : 0;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame || r.owner.destroyed) continue;
                bool due = endOfFrame ? frame >= r.frame : frame > r.frame && clock >= r.until;
                if (due) Advance(r);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(false);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(clone, f.GetValue(c));
                copy.Attach(clone);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform).SetActive(child.gameObject.activeSelf);
            return copy;
        }
    }
}
