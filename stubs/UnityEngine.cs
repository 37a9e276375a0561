// Stand-in for the Unity engine, which is not on these machines and is not rebuilt. It holds only
// the members that the game's scripts, iTween.cs and the example call, each doing the plain thing
// Unity does, plus Engine: the host's frame call and scene reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            var routine = new Engine.Routine { owner = this, name = methodName, steps = (IEnumerator)Engine.Call(this, methodName) };
            if (routine.steps != null)
            {
                Engine.routines.Add(routine);
                Engine.Step(routine);
            }
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        public bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;

        /// <summary>
        /// SetActive here only sets the flag; Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is ever called here, while Unity calls Awake when AddComponent puts a
            // script on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no script has is passed over silently here; Unity's SendMessage, by
            // default, logs an error when nothing receives the message.
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(script, methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        private Vector3 angles;

        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        private static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }

        public void Rotate(float x, float y, float z)
        {
            // Adds the angles straight onto the stored Euler angles, while Unity composes a
            // rotation about the object's own axes.
            localEulerAngles = angles + new Vector3(x, y, z);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }

        public void Translate(float x, float y, float z)
        {
            // Turns the offset by the y angle alone and ignores the x and z angles, where Unity's
            // Translate uses the whole rotation.
            double yaw = angles.y * Math.PI / 180;
            float sin = (float)Math.Sin(yaw), cos = (float)Math.Cos(yaw);
            position += new Vector3(x * cos + z * sin, y, z * cos - x * sin);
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
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Collider : Component
    {
        public float size = 1;
    }

    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            // No projection or direction here: the ray starts at the camera's position moved by
            // the point's x and y, and Raycast tests a square of side size around each collider;
            // Unity projects through the camera and casts along the view.
            return new Ray { origin = transform.position + new Vector3(position.x, position.y, 0) };
        }
    }

    /// <summary>Runs from origin along +z, as the HUD camera looks.</summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit
            {
                collider = Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>())
                    .Where(c => c != null && Math.Abs(c.transform.position.x - ray.origin.x) <= c.size / 2
                        && Math.Abs(c.transform.position.y - ray.origin.y) <= c.size / 2
                        && c.transform.position.z + c.size / 2 >= ray.origin.z)
                    .OrderBy(c => c.transform.position.z).FirstOrDefault()
            };
            return hit.collider != null;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// One in-memory table holds ints and floats, so GetFloat reads a SetInt key and GetInt
        /// truncates a float; Unity keeps the two types apart and saves them between runs.
        /// </summary>
        private static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetFloat(string key) => values.TryGetValue(key, out float value) ? value : 0;
        public static int GetInt(string key) => (int)GetFloat(key);
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
            return found && type == typeof(Sprite) ? new Sprite { name = Path.GetFileName(path) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    /// <summary>The host's part: frames, coroutines and a fresh scene.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static double time;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public double wake;
        }

        /// <summary>Removes every object and coroutine, so a new scene can be built.</summary>
        public static void Clear()
        {
            Objects.Clear();
            routines.Clear();
            time = 0;
        }

        /// <summary>One frame: Start where not yet called, Update, then the coroutines that are due.</summary>
        public static void Frame(float deltaTime, params Touch[] touches)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.touches = touches;
            foreach (var script in ActiveScripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (var script in ActiveScripts().Where(s => s.started))
            {
                Call(script, "Update");
            }
            foreach (var routine in routines.Where(r => r.wake <= time).ToArray())
            {
                if (routines.Contains(routine))
                {
                    Step(routine);
                }
            }
            Input.touches = new Touch[0];
        }

        private static MonoBehaviour[] ActiveScripts()
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        internal static void Step(Routine routine)
        {
            try
            {
                if (routine.steps.MoveNext())
                {
                    routine.wake = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            routines.Remove(routine);
        }

        /// <summary>Calls a script's method by name, if it has one; an exception is printed and play goes on.</summary>
        internal static object Call(MonoBehaviour script, string methodName, params object[] args)
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }
}
