// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only what the game's scripts call, run by the frame driver in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        /// <summary>
        /// Destruction happens at once here, and children and components go right away, unlike
        /// Unity, which delays the actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                Engine.Message(component, component.gameObject.Live ? "OnDisable" : null);
                Engine.Message(component, "OnDestroy");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in go.components.ToList())
            {
                Destroy(component);
            }
            go.destroyed = true;
            go.transform.parent = null;
            Engine.objects.Remove(go);
        }

        public static void Destroy(Object obj, float seconds)
        {
            Engine.destroyLater.Add(Tuple.Create(obj, Time.time + seconds));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.keptOnLoad = true;
        }

        // Clones the object, its children and components; references inside the clone point at the clone.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = Clone(source, map, null);
            clone.active = false;
            clone.name = source.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value != null && map.ContainsKey(value))
                        {
                            field.SetValue(component, map[value]);
                        }
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            // The clone always ends active, even when the source was inactive, unlike Unity, whose
            // clone keeps the source's active state.
            clone.SetActive(true);
            return (Object)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<object, object> map, Transform parent)
        {
            GameObject clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.active = source.active;
            clone.transform.parent = parent;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is Behaviour)
                {
                    ((Behaviour)copy).awoken = ((Behaviour)copy).started = false;
                }
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, map, clone.transform);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keptOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        internal bool Live { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.Live); } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (Live)
            {
                Engine.Wake(component as Behaviour);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasLive = Live;
            active = value;
            if (Live != wasLive)
            {
                Engine.ActiveChanged(this, value);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList())
            {
                Engine.Message(component, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // Only a whole name matches here, unlike Unity, which also takes a path with '/' to
            // search down the hierarchy.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.Live);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.Where(go => go.tag == tag && go.Live).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public Collider collider { get { return gameObject.collider; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public AudioSource audio { get { return gameObject.audio; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Message(this, methodName));
        }

        public void Invoke(string methodName, float seconds)
        {
            Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, due = Time.time + seconds });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(call => call.owner == this && call.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.Turn(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.TurnBack(value - parentTransform.position); }
        }

        // Turns an offset by this transform's rotation and then by each parent's, as Unity composes them.
        Vector3 Turn(Vector3 offset)
        {
            offset = localRotation.Turn(offset);
            return parentTransform == null ? offset : parentTransform.Turn(offset);
        }

        Vector3 TurnBack(Vector3 offset)
        {
            offset = parentTransform == null ? offset : parentTransform.TurnBack(offset);
            return localRotation.TurnBack(offset);
        }

        /// <summary>
        /// This reads and sets the stored local angles, unlike Unity, where eulerAngles is the
        /// world rotation and reads back as angles from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return new Vector3(localRotation.x, localRotation.y, localRotation.z); }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// Only the world position is kept across the change, unlike Unity, which also keeps the
        /// world rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }
    }
}
