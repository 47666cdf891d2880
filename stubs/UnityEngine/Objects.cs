// Stand-in for the game engine's object model (UnityEngine): objects, components, transforms and the
// script base class. Only what the scripts in src/ call, plus what the host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal bool kept;

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.Destroy(go);
        }

        public static void DontDestroyOnLoad(Object target) => target.kept = true;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script) Engine.Added(script);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activated(this, !was);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A world position, and a parent: an object is active only where its parents are.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    /// <summary>
    /// The script base class. The engine finds its messages (Awake, OnEnable, Start, Update,
    /// LateUpdate, OnTriggerEnter, OnCollisionEnter) by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal bool active => gameObject.activeInHierarchy;

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.calls.Add(new Engine.Call { owner = this, method = methodName, at = Engine.now + time, repeat = repeatRate });
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
