// A plain stand-in of the Unity engine's value types, physics parts, renderer and services, written from what
// src/ and example/ call; not the engine.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public float SqrMagnitude() => x * x + y * y;

        // A zero vector stays zero.
        public void Normalize()
        {
            float length = (float)Math.Sqrt(SqrMagnitude());
            this = length > 1e-5f ? new Vector2(x / length, y / length) : new Vector2(0, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        // Returns target itself once it is within maxDistanceDelta.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float s = maxDistanceDelta / distance;
            Vector3 d = target - current;
            return new Vector3(current.x + d.x * s, current.y + d.y * s, current.z + d.z * s);
        }
    }

    // Rotations are carried along, not simulated.
    public struct Quaternion
    {
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    // Forces add to a velocity that moves the body each step, damped by a linear drag; no gravity or solid collisions.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag = 10;

        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * Engine.fixedDeltaTime;
            velocity.y += force.y * Engine.fixedDeltaTime;
        }
    }

    // A trigger box centred on its object.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    // A blank placeholder with a name.
    public class Sprite : Object
    {
    }

    // Not a renderer: a change of sprite prints one line with the object's and the sprite's names.
    public class SpriteRenderer : Component
    {
        public bool flipX;
        Sprite shown;

        public Sprite sprite
        {
            get => shown;
            set
            {
                if ((object)value != shown)
                    Debug.Log(gameObject.name + ": " + value?.name);
                shown = value;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    // Keys of the current step: w/s Vertical, a/d Horizontal, space Fire1.
    public static class Input
    {
        internal static char key;

        public static bool GetButtonDown(string button) => button == "Fire1" && key == ' ';

        public static float GetAxis(string axis) => axis == "Horizontal" ? Axis('a', 'd') : Axis('s', 'w');

        static float Axis(char minus, char plus) => key == plus ? 1 : key == minus ? -1 : 0;
    }

    // Prefabs are found by name: "Prefabs/P_PlayerAttack" is the prefab named P_PlayerAttack.
    public static class Resources
    {
        public static Object Load(string path, Type type) => Engine.prefabs.Find(p => path.EndsWith("/" + p.name) && type.IsInstanceOfType(p));
    }
}

namespace UnityEngine.Events
{
    // The type of modificatorManager.ev; nothing invokes it.
    public class UnityEvent
    {
    }
}
