// A plain stand-in of the Unity engine's objects, written from what src/ and example/ call; not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null or a destroyed object.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original, null, null);

        // The copy goes under parent at the original's own offset.
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Copy(original, null, position);
            ((GameObject)(Object)copy).transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the step, for an object with its children or for a component.
        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, inScene;

        // A new object is in the scene; a prefab, and any child of one, stays out of it until copied.
        public GameObject(string name, GameObject parent = null, bool prefab = false)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.transform.children.Add(transform);
            }
            inScene = parent == null ? !prefab : parent.inScene;
            if (inScene)
                Engine.scene.Add(this);
            else if (parent == null)
                Engine.prefabs.Add(this);
        }

        // Inactive, destroyed and prefab objects get no messages and are not found.
        internal bool active => activeSelf && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.active);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.active && o.tag == tag).ToArray();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        // World position: the parent's plus this object's own offset.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }
}
