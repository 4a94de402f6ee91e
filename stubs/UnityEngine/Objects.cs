// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// A plain 2D hierarchy: position, rotation about z and scale pass from parent to child.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int nextID;
        private readonly int instanceID = ++nextID;
        public virtual string name { get; set; }
        public int GetInstanceID() => instanceID;
        /// <summary>
        /// Only a GameObject can be cloned here: passing a component throws InvalidCastException,
        /// whereas Unity clones the component's GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.instantiate((GameObject)original, position, rotation);
        public static void Destroy(Object o) => Engine.destroy(o);
        public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).transform.root.gameObject.kept = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.findObjectOfType<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> prefab;
        internal bool kept, destroyed;
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, null) { }
        internal GameObject(string name, Func<GameObject> prefab)
        {
            this.name = name;
            this.prefab = prefab;
            // The Transform is kept outside the components list, so GetComponent<Transform>()
            // gives null here, unlike Unity, where it returns this transform.
            transform = new Transform(this);
            if (prefab == null) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) Engine.awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.added(component);
            return component;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public Component GetComponent(string type) => components.Find(c => !c.destroyed && c.GetType().Name == type);
        /// <summary>
        /// Matches the object's name only; Unity also reads a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool destroyed;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;
        private float angle;

        internal Transform(GameObject owner) { gameObject = owner; }

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => new Vector3(0, 0, 1);

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                float a = worldAngle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                worldAngle = a;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.transformPoint(local);
            set => local = parentTransform == null ? value : parentTransform.inverseTransformPoint(value);
        }

        private float worldAngle
        {
            get => parentTransform == null ? angle : parentTransform.worldAngle + angle;
            set => angle = parentTransform == null ? value : value - parentTransform.worldAngle;
        }

        public Quaternion rotation { get => Quaternion.Euler(0, 0, worldAngle); set => worldAngle = value.eulerAngles.z; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => worldAngle = value.z; }

        public void Translate(float x, float y, float z) => position += rotate(new Vector3(x, y, z), worldAngle);
        public void Rotate(float x, float y, float z) => angle += z;

        internal Vector3 transformPoint(Vector3 p) => position + rotate(Vector3.Scale(p, lossyScale), worldAngle);

        private Vector3 inverseTransformPoint(Vector3 p)
        {
            Vector3 v = rotate(p - position, -worldAngle), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        private static Vector3 rotate(Vector3 v, float degrees)
        {
            float r = degrees * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }
}
