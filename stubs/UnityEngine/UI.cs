// Stand-in for Unity: the UI components the scripts use (namespace UnityEngine.UI) and the events
// their listeners are added to.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action _call)
        {
            listeners.Add(_call);
        }

        /// <summary>
        /// An exception thrown by a listener is logged and the next listener still runs.
        /// </summary>
        public void Invoke()
        {
            foreach (Action listener in listeners)
            {
                try
                {
                    listener();
                }
                catch (Exception exception)
                {
                    Debug.Log(exception);
                }
            }
        }
    }

    public class UnityEvent<T>
    {
        private readonly UnityEvent calls = new UnityEvent();
        private T argument;

        public void AddListener(Action<T> _call)
        {
            calls.AddListener(() => _call(argument));
        }

        public void Invoke(T _argument)
        {
            argument = _argument;
            calls.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// Setting a new value calls onValueChanged.
    /// </summary>
    public class Slider : Behaviour
    {
        private float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }
}
