// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members the
// game's scripts, the example and the tests call. Physics, rendering and input are not simulated;
// the frame loop that plays the engine's part is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Only GameObjects can be destroyed here; a component gives an InvalidCastException,
            // while Unity removes just that component.
            Engine.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public int layer;
        public bool activeSelf { get; private set; }
        // There is no parenting, so an object is active in the hierarchy when it is active itself.
        public bool activeInHierarchy { get { return activeSelf; } }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.world.Add(this);
        }

        /// <summary>Runs the component's Awake, then OnEnable on an active object.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            // Awake runs even on an inactive object here, while Unity waits until the object is
            // activated.
            Engine.Call(component, "Awake", null);
            if (activeSelf)
            {
                Engine.Call(component, "OnEnable", null);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable in this stub, unlike Unity.
            bool enabling = value && !activeSelf;
            activeSelf = value;
            if (enabling)
            {
                SendMessage("OnEnable");
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>No parenting: the local values are the world values.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition { get { return position; } set { position = value; } }
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float delay)
        {
            Engine.Schedule(this, methodName, null, delay);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.pending.RemoveAll(p => p.owner == this && p.routine != null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public enum ForceMode { Impulse }

    /// <summary>Unit mass and inertia: forces and torques change the velocities at once.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Kinematic bodies are pushed as well here, while Unity leaves them unmoved by forces.
            velocity = velocity + force;
        }

        public void AddTorque(Vector3 torque)
        {
            angularVelocity = angularVelocity + torque;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : z; }
            set { this = new Vector3(index == 0 ? value : x, index == 1 ? value : y, index == 2 ? value : z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public float this[int index]
        {
            get { return index == 0 ? x : index == 1 ? y : index == 2 ? z : w; }
        }

        /// <summary>v + 2w(q x v) + 2 q x (q x v), q being the vector part.</summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 q = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 t = Cross(q, point) * 2f;
            return point + t * rotation.w + Cross(q, t);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
        public Vector3 extents { get { return size * 0.5f; } }
    }

    /// <summary>Only the colours the code names; it prints its name.</summary>
    public struct Color
    {
        private readonly string name;

        private Color(string name)
        {
            this.name = name;
        }

        public static Color gray { get { return new Color("gray"); } }
        public static Color red { get { return new Color("red"); } }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Writes what the editor would draw to standard output.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("Gizmos: " + color + " cube at " + center + ", size " + size);
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Console.WriteLine("Gizmos: " + color + " line from " + from + " to " + to);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here; Unity adds the required component along with the script.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
