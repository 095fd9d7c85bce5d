// Stand-in for the 3D engine (UnityEngine): objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (isNull(a) || isNull(b)) return isNull(a) && isNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !isNull(o); }
        public override bool Equals(object o)
        {
            if (o == null) return destroyed;
            return ReferenceEquals(this, o);
        }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t)
        {
            if (!isNull(obj)) Engine.destroyLater(obj, Time.time + t);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isPrefab;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        // Active in the scene: switched on with all its parents, and not a prefab.
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf || t.gameObject.destroyed || t.gameObject.isPrefab) return false;
                return true;
            }
        }

        public bool active
        {
            get { return activeSelf; }
            set { Engine.setActive(this, value, false); }
        }
        public void SetActiveRecursively(bool state) { Engine.setActive(this, state, true); }

        /// <summary>
        /// A name containing slashes is compared whole against each object's name here, unlike
        /// Unity, which reads it as a path down from a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return c as T;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list = new List<T>();
            collect(this, list);
            return list.ToArray();
        }
        static void collect<T>(GameObject go, List<T> list) where T : class
        {
            if (!go.activeSelf) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform) collect(child.gameObject, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type type = Engine.findType(className);
            return type == null ? null : AddComponent(type);
        }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.added(c);
            return c;
        }

        public void SendMessage(string methodName) { Engine.send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.send(this, methodName, new object[] { value }, false); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        // A copy made by Instantiate gets its own state here.
        internal virtual void copied() { }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider collider { get { return gameObject.collider; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return gameObject.camera; } }
        public Light light { get { return gameObject.light; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                bool was = isActiveAndEnabled;
                isEnabled = value;
                Engine.switched(this, was);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.startCoroutine(this, (IEnumerator)Engine.call(this, methodName, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.stopCoroutines(this, methodName); }
        public void Invoke(string methodName, float time) { Engine.invokeLater(this, methodName, Time.time + time); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Vector3 localEuler;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        internal static float wrap(float a)
        {
            a %= 360f;
            if (a < 0) a += 360f;
            return a >= 360f ? 0 : a;
        }
        static Vector3 wrap(Vector3 e) { return new Vector3(wrap(e.x), wrap(e.y), wrap(e.z)); }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = wrap(value); } }
        public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }

        public Vector3 lossyScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        // Read back exactly as set while no parent turns the object.
        public Vector3 eulerAngles
        {
            get { return parentT == null || parentT.rotation.isIdentity ? localEuler : rotation.eulerAngles; }
            set
            {
                if (parentT == null || parentT.rotation.isIdentity) localEulerAngles = value;
                else rotation = Quaternion.Euler(value);
            }
        }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position, e = eulerAngles, s = lossyScale;
                Quaternion r = rotation;
                bool exact = parentT == null || parentT.rotation.isIdentity;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p;
                localScale = value == null ? s : divide(s, value.lossyScale);
                if (exact && (value == null || value.rotation.isIdentity)) localEuler = e;
                else rotation = r;
            }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return divide(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
        static Vector3 divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 v) { position += rotation * v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        // A turn about the one axis the object is already turned on adds exactly.
        public void Rotate(Vector3 e)
        {
            if (axes(e) <= 1 && axes(localEuler) <= 1 && (axes(localEuler) == 0 || axes(e + localEuler) == 1))
                localEulerAngles = localEuler + e;
            else
                localRotation = localRotation * Quaternion.Euler(e);
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        static int axes(Vector3 e) { return (e.x != 0 ? 1 : 0) + (e.y != 0 ? 1 : 0) + (e.z != 0 ? 1 : 0); }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        /// <summary>
        /// Only direct children whose name matches exactly are found here, unlike Unity, which also
        /// takes a slash-separated path to search deeper levels.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (Transform c in children)
                if (c.name == name) return c;
            return null;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
