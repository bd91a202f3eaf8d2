// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that src/,
// example/ and tests/ call, with no rendering, physics or player loop. The scene is a static list
// of live GameObjects; whoever plays the engine's part calls Awake, Start, Update and
// OnTriggerStay through GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        public virtual string name { get; set; }

        internal virtual bool Alive => true;

        public static implicit operator bool(Object obj) => (object)obj != null && obj.Alive;

        /// <summary>
        /// Clones the original's GameObject with a copy of each component, places it, and returns
        /// the clone's counterpart of the original.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.Components.Clear();
            foreach (Component component in source.Components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.Components.Add(copy);
            }
            // Unlike Unity, which copies the whole hierarchy and runs Awake on the copy, the clone
            // gets no children and no Awake call.
            clone.transform.Children = new List<Transform>();
            clone.transform.ParentTransform = null;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return original is GameObject ? clone as T : (T)(Object)clone.Components[source.Components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame, this removes the GameObject at
        /// once; its children stay in the scene, and passing a component removes nothing, where
        /// Unity removes that component.
        /// </summary>
        public static void Destroy(Object obj) => Scene.Remove(obj as GameObject);

        /// <summary>
        /// Unlike Unity's default, components on inactive objects are returned too.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Scene.SelectMany(go => go.Components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public Transform transform => GetComponent<Transform>();

        public GameObject(string name)
        {
            this.name = name;
            Scene.Add(this);
            AddComponent<Transform>();
        }

        internal override bool Alive => Scene.Contains(this);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes: unlike Unity, no OnDisable runs and messages still reach the
        /// object.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Calls the named method, private ones too, on each of this object's components that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A component without the method is skipped silently, where Unity's default option
            // reports an error when no component receives the message.
            foreach (Component component in Components.ToList())
                Call(component, methodName, value);
        }

        private static void Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag => gameObject.tag;

        internal override bool Alive => gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Collider : Component { }

    public class Material : Object { }

    public class Transform : Component
    {
        internal List<Transform> Children = new List<Transform>();
        internal Transform ParentTransform;

        /// <summary>
        /// position and localPosition are separate fields here; unlike Unity, neither follows the
        /// other or the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => ParentTransform;
            set
            {
                ParentTransform?.Children.Remove(this);
                ParentTransform = value;
                value?.Children.Add(this);
            }
        }

        public int childCount => Children.Count;

        public Transform GetChild(int index) => Children[index];

        /// <summary>
        /// Turns by the Euler angles in degrees, about z, then x, then y, as the engine does.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation = rotation * Axis(eulers.y, 0, 1, 0) * Axis(eulers.x, 1, 0, 0) * Axis(eulers.z, 0, 0, 1);

        private static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float half = degrees * MathF.PI / 360;
            return new Quaternion(x * MathF.Sin(half), y * MathF.Sin(half), z * MathF.Sin(half), MathF.Cos(half));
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

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        /// <summary>
        /// Moves at most maxDistanceDelta towards target, landing exactly on it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float t = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * t, current.y + (target.y - current.y) * t, current.z + (target.z - current.z) * t);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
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

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// Draws through NextDouble, so max is left out, unlike Unity's float Range, which includes
        /// it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)Generator.NextDouble() * (max - min);

        /// <summary>
        /// The int form leaves max out.
        /// </summary>
        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// The seconds the last frame took: whoever plays the engine's part may set it; until then,
        /// a frame at 60 a second.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { }

    public class Image : MonoBehaviour { }
}
