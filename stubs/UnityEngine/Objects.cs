// Stands in for Unity's object model (UnityEngine): game objects, components and the transform
// hierarchy, with only the members that src/ and the scenes use.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Copies the object of a component or game object with all its components and children;
        /// references inside the copy that point into the original point at the copy's parts.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>())
            {
                component.Remap(map);
            }
            Engine.Awake(copy);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, new Transform())
        {
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, though Unity calls them when the object
            // changes state.
            active = value;
            if (value)
            {
                Engine.Awake(this);
            }
            else
            {
                Engine.StopInactive();
            }
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.behaviours.Add(component as MonoBehaviour);
            }
            return component;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            var found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = Engine.Method(behaviour, methodName);
                if (method != null)
                {
                    received = true;
                    Engine.Call(behaviour, method, null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches; Unity's Find also takes paths such as "Parent/Child".
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform.Copy() as Transform);
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                Component componentCopy = component.Copy();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
                if (componentCopy is MonoBehaviour)
                {
                    Engine.behaviours.Add(componentCopy as MonoBehaviour);
                }
                map[component] = componentCopy;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        internal virtual Component Copy()
        {
            // MemberwiseClone shares lists and arrays between copy and original, while Unity's
            // Instantiate gives the copy its own serialized collections.
            return (Component)MemberwiseClone();
        }

        /// <summary>
        /// Points each field that refers to a part of the copied original at its copy.
        /// </summary>
        internal virtual void Remap(Dictionary<Object, Object> map)
        {
            for (System.Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields holding an Object directly are redirected; references inside
                    // arrays or lists keep pointing at the original, unlike Unity's Instantiate.
                    Object value = field.GetValue(this) as Object;
                    if (value != null && map.ContainsKey(value))
                    {
                        field.SetValue(this, map[value]);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Adds local positions alone, ignoring the parents' rotation and scale, which Unity's
            // position includes.
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(child => child.name == name);
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            // localPosition is kept as it is, so the world position may move; Unity's
            // SetParent(parent) keeps the world position instead.
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            // Always starts at 0,0 and takes only sizeDelta; Unity's rect also depends on anchors
            // and pivot.
            get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); }
        }
    }
}
