// Stand-in for UnityEngine.GameObject: components, activation, tags and layers, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>activeInHierarchy, kept up to date by SetActive and re-parenting.</summary>
        internal bool inHierarchy;
        bool active;

        public Transform transform { get; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer in this stub, while Unity rejects values outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, true) { }

        internal GameObject(string name, bool activeSelf, bool live)
        {
            this.name = name;
            active = activeSelf;
            inHierarchy = live && activeSelf;
            transform = (Transform)AddComponentInternal(typeof(Transform), true);
            Engine.gameObjects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => inHierarchy;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.UpdateActive(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>On an active object the new behaviour gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type type)
        {
            // RequireComponent attributes on the type are not acted on in this stub, while Unity
            // adds the required components before this one.
            Component c = AddComponentInternal(type, true);
            if (inHierarchy && c is MonoBehaviour mb) Engine.Activate(mb);
            return c;
        }

        internal Component AddComponentInternal(Type type, bool enabled)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Behaviour b) b.enabledValue = enabled;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Register(mb);
            if (c is Collider2D col) Engine.colliders.Add(col);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.inHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children)
                CollectInChildren(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            T[] all = GetComponentsInParent<T>();
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>This object and its ancestors, nearest first; inactive ones only when asked.</summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.inHierarchy) continue;
                foreach (Component c in t.gameObject.components)
                    if (c is T tc) found.Add(tc);
            }
            return found.ToArray();
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, private ones too.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (Engine.Send(this, methodName, value) == 0)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object by name, or by path ("A/B/C").</summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (GameObject go in Engine.gameObjects)
            {
                if (go.destroyed || !go.inHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == name) return go;
                }
                else if (go.name == name.Substring(0, slash))
                {
                    Transform t = go.transform.Find(name.Substring(slash + 1));
                    if (t != null && t.gameObject.inHierarchy) return t.gameObject;
                }
            }
            return null;
        }
    }
}
