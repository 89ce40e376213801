// Stand-in for the Unity engine's objects and components: only what src/, stubs/Scenes.cs, the start
// and the tests call. Objects live in the current scene (Engine); Find sees active ones only.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;
        internal virtual bool alive => !destroyed;

        public static implicit operator bool(Object o) => o is not null && o.alive;

        /// <summary>
        /// Removes a GameObject and its children at once and ignores components; Unity defers
        /// destruction to the end of the frame and can destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag; Unity would also call OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls no Awake on the new script, since only Engine's scene switch does that, unlike
        /// Unity, which runs Awake as the component is added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal void Remove()
        {
            while (transform.childCount > 0) transform.GetChild(0).gameObject.Remove();
            transform.SetParent(null);
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool alive => gameObject.alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the script's IEnumerator method of that name at once, up to its first yield.</summary>
        public void StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, methodName, (IEnumerator)Engine.Call(this, methodName));

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public static void print(object message) => System.Console.WriteLine(message);
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Keeps the local position, so the world position shifts with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void LookAt(Transform target)
        {
            if (!target) return;
            var d = target.position - position;
            float yaw = System.MathF.Atan2(d.x, d.z), pitch = System.MathF.Atan2(d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.AngleAxis(yaw * Mathf.Rad2Deg, Vector3.up) * Quaternion.AngleAxis(-pitch * Mathf.Rad2Deg, new Vector3(1, 0, 0));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class MeshRenderer : Behaviour { }
    public class Animation : Behaviour { }
    public class Canvas : Behaviour { }
    public class Sprite : Object { }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }
}
