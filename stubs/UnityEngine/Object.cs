// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Nothing is drawn: it keeps the state the game's scripts use, and Engine sends
// them Unity's messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
            => (target as GameObject ?? ((Component)target).gameObject).kept = true;
        public static Object FindObjectOfType(Type type) => Engine.Scene().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            var t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.objects.Add(this);
            foreach (var type in types.Where(x => !typeof(Transform).IsAssignableFrom(x))) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed
            && (transform.parent is null ? !prefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>
        /// Compares the whole name only; Unity's GameObject.Find also reads a name containing '/'
        /// as a path down the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined just finds nothing here, while Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class
        {
            if (!gameObject.activeInHierarchy) return null;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour) Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public static void print(object message) => Debug.Log(message);
    }
}
