// Stand-in for the 3D engine (UnityEngine): the player loop, scenes, messages, coroutines and copies.
// Engine's public members are the host's calls: the program that plays the engine's part builds scenes and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame in this stub advances time by exactly 0.02 seconds and runs FixedUpdate
        /// once. In Unity, fixed steps run on their own clock, zero or several times per rendered
        /// frame.
        /// </summary>
        public const float frameTime = 0.02f;
        public static readonly List<string> Log = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Coroutine> invokes = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static string pendingScene;
        static bool building;
        static GameObject mouseTarget;

        public static void Reset()
        {
            foreach (MonoBehaviour b in behaviours()) callIf(b, "OnDisable");
            objects.Clear();
            scenes.Clear();
            clearFrameState();
            Log.Clear();
            Time.reset();
            Input.reset();
            PlayerPrefs.DeleteAll();
            Random.seed = 0;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Application.reset();
        }

        static void clearFrameState()
        {
            destroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingScene = null;
            mouseTarget = null;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
                pendingScene = null;
                return;
            }
            foreach (MonoBehaviour b in behaviours()) callIf(b, "OnDisable");
            // Every object of the old scene is destroyed here, unlike Unity, which keeps objects
            // marked with DontDestroyOnLoad.
            foreach (GameObject go in objects.ToList()) destroyTree(go);
            objects.Clear();
            clearFrameState();
            Application.loadedLevelName = name;
            Debug.Log("[Engine] scene loaded: " + name);
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) awake(b);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) frame();
        }

        public static void Run(float seconds)
        {
            Step((int)Math.Round(seconds / frameTime));
        }

        public static Vector3 ScreenPoint(GameObject go) { return Camera.main.WorldToScreenPoint(go.transform.position); }

        public static void Tap(GameObject go)
        {
            Vector3 p = ScreenPoint(go);
            Input.SetMouse(p, true);
            Step();
            Input.SetMouse(p, false);
            Step();
        }

        static void frame()
        {
            Time.advance(frameTime);
            startAll();
            foreach (MonoBehaviour b in live()) callIf(b, "FixedUpdate");
            Physics.step(Time.deltaTime);
            startAll();
            mouseEvents();
            foreach (MonoBehaviour b in live()) callIf(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt - 1e-4f) advance(co);
            coroutines.RemoveAll(co => co.done);
            foreach (Coroutine inv in invokes.ToList())
            {
                if (Time.time < inv.resumeAt - 1e-4f) continue;
                invokes.Remove(inv);
                if (inv.owner.gameObject.activeInHierarchy) call(inv.owner, inv.methodName, null);
            }
            foreach (MonoBehaviour b in live()) callIf(b, "LateUpdate");
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Animation a in go.GetComponents<Animation>()) a.tick(Time.deltaTime);
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (Time.time < d.Value - 1e-4f) continue;
                destroys.Remove(d);
                destroyNow(d.Key);
            }
            Input.endFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static IEnumerable<MonoBehaviour> behaviours()
        {
            return objects.ToList().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => b.isActiveAndEnabled);
        }

        static IEnumerable<MonoBehaviour> live()
        {
            foreach (MonoBehaviour b in behaviours().Where(b => b.started).ToList())
                if (b.isActiveAndEnabled) yield return b;
        }

        static void startAll()
        {
            foreach (MonoBehaviour b in behaviours().Where(b => !b.started).ToList())
            {
                if (!b.isActiveAndEnabled || b.started) continue;
                b.started = true;
                callIf(b, "Start");
            }
        }

        /// <summary>
        /// Only OnMouseDown and OnMouseUp are sent, for mouse button 0 and the first collider hit.
        /// Unity also sends OnMouseDrag, OnMouseEnter, OnMouseExit, OnMouseOver and
        /// OnMouseUpAsButton.
        /// </summary>
        static void mouseEvents()
        {
            Camera cam = Camera.main;
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
            {
                mouseTarget = hit.collider.gameObject;
                send(mouseTarget, "OnMouseDown", null, false);
            }
            if (Input.GetMouseButtonUp(0) && mouseTarget != null)
            {
                send(mouseTarget, "OnMouseUp", null, false);
                mouseTarget = null;
            }
        }

        internal static void requestLoad(string name) { pendingScene = name; }

        // ---- components coming and going ----

        internal static void added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !building && c.gameObject.activeInHierarchy) awake(b);
        }

        static void awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            callIf(b, "Awake");
            if (b.isActiveAndEnabled) callIf(b, "OnEnable");
        }

        static List<MonoBehaviour> tree(GameObject go)
        {
            List<MonoBehaviour> list = go.GetComponents<MonoBehaviour>().ToList();
            foreach (Transform child in go.transform) list.AddRange(tree(child.gameObject));
            return list;
        }

        static void setFlags(GameObject go, bool state, bool recursive)
        {
            go.activeSelf = state;
            if (recursive)
                foreach (Transform child in go.transform) setFlags(child.gameObject, state, true);
        }

        internal static void setActive(GameObject go, bool state, bool recursive)
        {
            List<MonoBehaviour> list = tree(go);
            List<bool> before = list.Select(b => b.isActiveAndEnabled).ToList();
            setFlags(go, state, recursive);
            if (building) return;
            for (int i = 0; i < list.Count; i++)
            {
                MonoBehaviour b = list[i];
                bool now = b.isActiveAndEnabled;
                if (now && !before[i] && !b.awoken && go.activeInHierarchy) awake(b);
                else if (now && !before[i]) callIf(b, "OnEnable");
                else if (!now && before[i])
                {
                    callIf(b, "OnDisable");
                    foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
                }
            }
        }

        internal static void switched(Behaviour behaviour, bool was)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || building) return;
            if (b.isActiveAndEnabled && !was) { if (!b.awoken) awake(b); else callIf(b, "OnEnable"); }
            else if (!b.isActiveAndEnabled && was) callIf(b, "OnDisable");
        }

        internal static void destroyLater(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        /// <summary>
        /// Destroying an object or component here sends OnDisable but never OnDestroy, unlike
        /// Unity, which calls OnDestroy on each destroyed script.
        /// </summary>
        static void destroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (MonoBehaviour b in tree(go)) if (b.isActiveAndEnabled) callIf(b, "OnDisable");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                destroyTree(go);
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour && ((MonoBehaviour)c).isActiveAndEnabled) callIf((MonoBehaviour)c, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void destroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) destroyTree(child.gameObject);
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner.destroyed);
            invokes.RemoveAll(co => co.owner.destroyed);
        }

        // ---- messages ----

        static MethodInfo[] find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                // The most derived class that declares the name wins, private members included.
                found = new MethodInfo[0];
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name).ToArray();
                    if (found.Length > 0) break;
                }
                methods[key] = found;
            }
            return found;
        }

        static MethodInfo pick(MethodInfo[] found, object[] args)
        {
            int n = args == null ? 0 : args.Length;
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == n && (n == 0 || args[0] == null || ps[0].ParameterType.IsInstanceOfType(args[0]))) return m;
            }
            return n == 0 ? null : found.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        static object invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + m.Name
                    + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        static void callIf(MonoBehaviour b, string name)
        {
            MethodInfo m = pick(find(b.GetType(), name), null);
            if (m != null) invoke(b, m, null);
        }

        internal static object call(MonoBehaviour b, string name, object[] args)
        {
            MethodInfo m = pick(find(b.GetType(), name), args);
            if (m == null)
            {
                Debug.LogError("Trying to call method " + b.GetType().Name + "." + name + " that does not exist");
                return null;
            }
            return invoke(b, m, args);
        }

        internal static void send(GameObject go, string name, object[] args, bool required)
        {
            bool any = false;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = pick(find(b.GetType(), name), args);
                if (m == null) continue;
                any = true;
                invoke(b, m, args);
            }
            if (!any && required) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine startCoroutine(MonoBehaviour b, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { routine = routine, owner = b, methodName = name };
            if (routine == null) { co.done = true; return co; }
            advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace);
                co.done = true;
                return;
            }
            WaitForSeconds w = co.routine.Current as WaitForSeconds;
            co.resumeFrame = Time.frameCount + 1;
            // Anything yielded other than WaitForSeconds, including a nested coroutine or
            // WaitForEndOfFrame, resumes on the next frame. Unity instead waits for that coroutine
            // to finish or for the end of the frame.
            co.resumeAt = w == null ? 0 : Time.time + w.seconds;
        }

        internal static void stopCoroutines(MonoBehaviour b, string name)
        {
            foreach (Coroutine co in coroutines) if (co.owner == b && co.methodName == name) co.done = true;
        }

        internal static void invokeLater(MonoBehaviour b, string name, float at)
        {
            invokes.Add(new Coroutine { owner = b, methodName = name, resumeAt = at });
        }

        // ---- copies ----

        internal static Type findType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = copyTree(source, null, map);
                foreach (Object o in map.Values.ToList())
                    if (o is Component && !(o is Transform)) remap(o, map);
            }
            finally { building = wasBuilding; }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            else copy.transform.eulerAngles = source.transform.eulerAngles;
            if (!building && copy.activeInHierarchy)
                foreach (MonoBehaviour b in tree(copy)) if (b.gameObject.activeInHierarchy) awake(b);
            return map[original];
        }

        static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.ToList())
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and leaves lists and other plain objects shared between the original and the
                // copy, since remap clones only arrays. Unity's Instantiate copies only serialized
                // fields, and copies them by value.
                Component clone = (Component)memberwiseClone.Invoke(c, null);
                clone.gameObject = go;
                MonoBehaviour b = clone as MonoBehaviour;
                if (b != null) { b.awoken = false; b.started = false; }
                clone.copied();
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform) copyTree(child.gameObject, go.transform, map);
            return go;
        }

        // References into the copied tree point at the copy; arrays are copied too.
        static void remap(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(o);
                    Object target;
                    if (v is Object && map.TryGetValue((Object)v, out target)) f.SetValue(o, target);
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        if (a.Rank == 1)
                            for (int i = 0; i < a.Length; i++)
                                if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out target)) a.SetValue(target, i);
                        f.SetValue(o, a);
                    }
                }
            }
        }
    }
}
