// Stand-in for Unity: circle colliders and triggers, Physics2D, LayerMask, Animator with clip events,
// SpriteRenderer, Camera and audio.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A circle of radius around the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public float radius;

        internal bool Overlaps(Vector3 _point, float _radius)
        {
            Vector3 delta = transform.position - _point;
            delta.z = 0;
            return Vector3.Distance(delta, Vector3.zero) < radius + _radius;
        }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector3 _point, float _radius, LayerMask _mask)
        {
            return Live().FirstOrDefault(c => (_mask.value & (1 << c.gameObject.layer)) != 0 && c.Overlaps(_point, _radius));
        }

        private static List<Collider2D> Live()
        {
            return Engine.objects.Where(o => o.live).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Measures the overlaps once, then sends exit messages for pairs that no longer touch and
        /// enter messages for new ones, to the scripts of each live side.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> colliders = Live();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j].transform.position, colliders[j].radius))
                    {
                        now.Add(colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
                    }
                }
            }

            List<(Collider2D, Collider2D)> exited = touching.Where(p => !now.Contains(p)).ToList();
            List<(Collider2D, Collider2D)> entered = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;

            foreach ((Collider2D a, Collider2D b) in exited)
            {
                a.gameObject.Send("OnTriggerExit2D", b);
                b.gameObject.Send("OnTriggerExit2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                a.gameObject.Send("OnTriggerEnter2D", b);
                b.gameObject.Send("OnTriggerEnter2D", a);
            }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int _value)
        {
            return new LayerMask { value = _value };
        }

        public static implicit operator int(LayerMask _mask)
        {
            return _mask.value;
        }
    }

    /// <summary>
    /// An animation event: at time seconds into its clip, functionName is called on the scripts of the
    /// animator's object, with stringParameter where the method takes one.
    /// </summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    /// <summary>
    /// Integer parameters, one entry clip and one clip per trigger, given by the scenes.
    /// </summary>
    public class Animator : Behaviour
    {
        internal List<AnimationEvent> entryClip = new List<AnimationEvent>();
        internal Dictionary<string, List<AnimationEvent>> triggerClips = new Dictionary<string, List<AnimationEvent>>();
        private Dictionary<string, int> integers = new Dictionary<string, int>();
        private List<AnimationEvent> clip;
        private int clipFrames, nextEvent;

        /// <summary>
        /// Clears the parameters and restarts the entry clip.
        /// </summary>
        public void Rebind()
        {
            integers.Clear();
            Play(entryClip);
        }

        public void SetTrigger(string _name)
        {
            if (triggerClips.TryGetValue(_name, out List<AnimationEvent> _clip)) Play(_clip);
        }

        public int GetInteger(string _name)
        {
            return integers.TryGetValue(_name, out int _value) ? _value : 0;
        }

        public void SetInteger(string _name, int _value)
        {
            integers[_name] = _value;
        }

        private void Play(List<AnimationEvent> _clip)
        {
            clip = _clip;
            clipFrames = 0;
            nextEvent = 0;
        }

        internal void Step()
        {
            clip ??= entryClip;
            while (enabled && gameObject.live && nextEvent < clip.Count && clip[nextEvent].time <= clipFrames * Time.deltaTime + 0.001f)
            {
                AnimationEvent animationEvent = clip[nextEvent++];
                gameObject.Send(animationEvent.functionName, animationEvent.stringParameter);
            }
            clipFrames++;
        }
    }

    public class SpriteRenderer : Behaviour
    {
    }

    /// <summary>
    /// Orthographic, looking at the centre of the view from its position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 16f / 9f;

        public Vector3 ViewportToWorldPoint(Vector3 _point)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (_point.x - 0.5f) * 2 * orthographicSize * aspect, centre.y + (_point.y - 0.5f) * 2 * orthographicSize, centre.z + _point.z);
        }
    }

    /// <summary>
    /// A named blank placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string _name)
        {
            name = _name;
        }
    }

    /// <summary>
    /// Plays nothing aloud; it keeps what it plays, for the screen.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        internal AudioClip lastOneShot;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip _clip)
        {
            lastOneShot = _clip;
        }
    }
}
