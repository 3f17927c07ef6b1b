// Stand-in for the Unity engine: objects, components and the transform hierarchy.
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
        internal bool destroyed;
        internal int id = ++count;
        static int count;

        // Use to test an object as Unity does: false once destroyed
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return id;
        }

        // Use to remove an object at the end of the frame
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Level.doomed.Add(obj);
            }
        }

        // Use to copy an object with its components and children into the level
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            // Only a GameObject original is copied here; Unity also takes a component, copies its
            // object and returns the copy's matching component.
            GameObject copy = Copy(original as GameObject, copies);
            // Point the copy's references to the original's parts at the copy's own parts
            foreach (Component made in copies.Values.OfType<Component>())
            {
                for (Type type = made.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(made) is Object part && copies.ContainsKey(part))
                        {
                            field.SetValue(made, copies[part]);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Level.Wake(copy);
            return copy as T;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            // The root copy keeps the source's name, where Unity appends (Clone) to it, which
            // matters to lookups by name.
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component part in source.components)
            {
                if (part is Transform)
                {
                    continue;
                }
                Component made = (Component)part.MemberwiseClone();
                made.id = ++count;
                made.gameObject = copy;
                made.Copied();
                copy.components.Add(made);
                copies[part] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform made = Copy(child.gameObject, copies).transform;
                made.parentTransform = copy.transform;
                copy.transform.children.Add(made);
            }
            return copy;
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectOfType<T>(false);
        }

        public static T FindObjectOfType<T>(bool includeInactive)
        {
            foreach (GameObject obj in Level.objects)
            {
                T found = obj.GetComponent<T>();
                if ((includeInactive || obj.activeInHierarchy) && found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Level.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Level.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T part = new T { gameObject = this };
            components.Add(part);
            Level.Wake(this);
            return part;
        }

        public T GetComponent<T>()
        {
            foreach (Component part in components)
            {
                if (part is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        public bool CompareTag(string other)
        {
            return tag == other;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here; Unity throws.
            return Level.objects.Find(obj => obj.tag == tag && obj.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string other)
        {
            return gameObject.CompareTag(other);
        }

        public override string ToString()
        {
            return gameObject.name + " (" + GetType().Name + ")";
        }

        // Use to give a copy its own state where a member-wise copy would share it
        internal virtual void Copied()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Level.Run(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            // Plain construction here; Unity's CreateInstance also sends Awake to the new
            // instance.
            return new T();
        }
    }

    // Rotation does not turn positions here: a transform places its children by position and scale
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 scale = lossyScale;
            Vector3 offset = point - position;
            return new Vector3(offset.x / scale.x, offset.y / scale.y, scale.z == 0 ? 0 : offset.z / scale.z);
        }

        // Use to move under a new parent, keeping the world position
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // Use to load art and text kept under src/Assets/Resources
        public static T Load<T>(string path) where T : Object
        {
            string[] found = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            if (found.Length == 0)
            {
                return null;
            }
            // Every type other than TextAsset gets an empty Sprite with no image, where Unity
            // loads the asset's content.
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(found[0])) : new Sprite();
            asset.name = path;
            return (T)asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Level.log.Add(message.ToString());
        }

        public static void LogWarning(object message)
        {
            Level.log.Add("warning: " + message);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        internal static double time;
        internal static double realtime;

        public static float deltaTime
        {
            // deltaTime is fixed at 0.02 times timeScale in every callback; Unity's follows the
            // real frame time in Update.
            get { return 0.02f * timeScale; }
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
