// Stand-in for Unity: Object, GameObject, Component, Behaviour and Transform, written from what the
// game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        public string name;

        // As in Unity, a destroyed object compares equal to null and is false.
        public static implicit operator bool(Object _object)
        {
            return !ReferenceEquals(_object, null) && !_object.destroyed;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            return ReferenceEquals(_a, _b) || (!_a && !_b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other)
        {
            return ReferenceEquals(this, _other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        /// <summary>
        /// Clones the object with its children and components; the clone is a child of _parent, at
        /// its position.
        /// </summary>
        public static GameObject Instantiate(GameObject _original, Transform _parent)
        {
            GameObject clone = Clone(_original);
            clone.transform.SetParent(_parent);
            clone.transform.position = _parent.position;
            return clone;
        }

        private static GameObject Clone(GameObject _original)
        {
            GameObject clone = new GameObject(_original.name);
            clone.tag = _original.tag;
            clone.layer = _original.layer;
            clone.SetActive(_original.activeSelf);
            clone.transform.localScale = _original.transform.localScale;

            foreach (Component component in _original.components.Where(c => c is not Transform))
            {
                clone.components.Add(component.CloneTo(clone));
            }

            foreach (Transform child in _original.transform)
            {
                GameObject childClone = Clone(child.gameObject);
                childClone.transform.SetParent(clone.transform);
                childClone.transform.localPosition = child.localPosition;
            }

            return clone;
        }

        /// <summary>
        /// Done at the end of the frame.
        /// </summary>
        public static void Destroy(Object _object)
        {
            if (_object is GameObject _gameObject) Engine.doomed.Add(_gameObject);
        }

        public static void DontDestroyOnLoad(Object _object)
        {
            ((GameObject)_object).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// Live while it and all its parents are active and it is not destroyed.
        /// </summary>
        internal bool live => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.live);

        public GameObject(string _name)
        {
            name = _name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool _value)
        {
            activeSelf = _value;
        }

        public bool CompareTag(string _tag)
        {
            return tag == _tag;
        }

        public static GameObject FindGameObjectWithTag(string _tag)
        {
            return Engine.objects.FirstOrDefault(o => o.live && o.tag == _tag);
        }

        /// <summary>
        /// Calls the method of that name, private or public, on every script of a live object.
        /// </summary>
        internal void Send(string _method, object _argument = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                if (live) Engine.Call(script, _method, _argument);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneTo(GameObject _owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.id = ++lastId;
            clone.gameObject = _owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// World position; children move with their parent.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount => children.Count;

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform _parent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = _parent;
            _parent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
