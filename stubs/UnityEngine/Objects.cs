// Stand-in for the Unity engine: its objects, components and script base classes, holding only
// what the game's scripts call. No rendering and no physics simulation.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False once destroyed, as in Unity.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(Object obj, float delay = 0) =>
            Engine.Schedule(null, Engine.Delay(delay, () => Engine.Kill(obj)), null);

        public static T FindObjectOfType<T>() where T : class =>
            Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable here, and neither does clearing enabled, unlike Unity,
        /// which calls OnDisable in both cases.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        // Awake and OnEnable follow at the next frame, so the caller can set the fields first.
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake at once, inside AddComponent, on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method of that name on every script of this object (collisions, triggers, gizmos).
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is silently skipped, unlike Unity, whose SendMessage
            // logs an error when there is no receiver.
            foreach (var component in components.ToArray()) Engine.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Adds to the Euler angles, while Unity composes rotations as quaternions.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Schedule(this, routine, null);
        public void StartCoroutine(string methodName) => Engine.Schedule(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        public void StopCoroutine(IEnumerator routine) => Engine.Stop(r => r.body == routine);
        public void StopCoroutine(string methodName) => Engine.Stop(r => r.owner == this && r.name == methodName);

        public void Invoke(string methodName, float time) =>
            StartCoroutine(Engine.Delay(time, () => Engine.Call(this, methodName)));
    }
}
