// A plain stand-in of the Unity engine's running part (frame loop, messages, plain physics triggers, keyboard input,
// Instantiate's copying), written from what src/ and example/ need; not the engine.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float fixedDeltaTime = 0.02f;

        // Objects in the scene, children included, and the prefabs kept out of it.
        public static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> prefabs = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Clear()
        {
            scene.Clear();
            prefabs.Clear();
            destroyed.Clear();
            touching.Clear();
        }

        // One character a step, until the end of input.
        public static void Run(TextReader input)
        {
            int key;
            while ((key = input.Read()) >= 0)
                Step((char)key);
        }

        public static void Step(char key)
        {
            Input.key = key;
            List<MonoBehaviour> due;
            // Each step runs pending Starts, then one FixedUpdate, one physics pass and one
            // Update; Unity can run zero or several fixed updates per frame, depending on elapsed
            // time.
            while ((due = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in due)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Behaviours())
                Send(b, "FixedUpdate");
            Physics();
            foreach (MonoBehaviour b in Behaviours())
                Send(b, "Update");
            foreach (Object o in destroyed.ToList())
                Remove(o);
            destroyed.Clear();
        }

        static List<MonoBehaviour> Behaviours() => scene.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Messages are found by name, private ones too.
        internal static void Send(Component c, string message, params object[] args)
        {
            if (c.gameObject.active)
                c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }

        static void Physics()
        {
            foreach (Rigidbody2D rb in scene.Where(o => o.active).Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null))
            {
                Vector3 p = rb.transform.position;
                p.x += rb.velocity.x * fixedDeltaTime;
                p.y += rb.velocity.y * fixedDeltaTime;
                rb.transform.position = p;
                rb.velocity = rb.velocity * (1 - rb.drag * fixedDeltaTime);
            }

            List<Collider2D> boxes = scene.Where(o => o.active).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Any two overlapping colliders on different objects raise trigger messages here;
            // Unity sends OnTriggerEnter2D only when one collider is a trigger and a Rigidbody2D
            // is involved.
            foreach (Collider2D a in boxes)
                foreach (Collider2D b in boxes)
                    if (a.gameObject != b.gameObject && Overlap(a, b))
                        now.Add((a, b));
            foreach (var pair in now.Except(touching).ToList())
                Trigger(pair, "OnTriggerEnter2D");
            foreach (var pair in touching.Except(now).ToList())
                Trigger(pair, "OnTriggerExit2D");
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Mathf.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        // The first collider's object hears of the second.
        static void Trigger((Collider2D, Collider2D) pair, string message)
        {
            foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(b, message, pair.Item2);
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                foreach (Transform child in g.transform.children.ToList())
                    Remove(child.gameObject);
                scene.Remove(g);
            }
        }

        // Copies an object with its children and components; references inside the copied hierarchy point at the
        // copies. Awake runs on each copy once all are made.
        internal static T Copy<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject root = Copy((GameObject)(Object)original, parent, copies);
            if (position != null)
                root.transform.position = position.Value;
            List<Component> components = copies.Values.OfType<Component>().ToList();
            foreach (Component c in components)
                for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), copies));
            foreach (Component c in components)
                Send(c, "Awake");
            return (T)(Object)root;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)" to
            // it.
            var copy = new GameObject(original.name, parent?.gameObject) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                var k = (Component)c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                copies[c] = k;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out Object copy))
                return copy;
            if (value is Object[] array)
            {
                var mapped = (Object[])array.Clone();
                for (int i = 0; i < mapped.Length; i++)
                    mapped[i] = (Object)Remap(mapped[i], copies);
                return mapped;
            }
            return value;
        }
    }
}
