// Stand-in for the Unity engine's built-in components: Animation, Animator, colliders, renderers,
// particles and audio. They keep the state the code sets; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// Set by hand in this stub, while Unity's AnimationClip.length is read-only and comes from
        /// the clip's curves.
        /// </summary>
        public float length;
        public float frameRate = 60f;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip m_clip;
        float m_endTime = float.NegativeInfinity;
        string m_playing;

        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public AnimationClip clip
        {
            get { return m_clip ?? (gameObject != null && gameObject.placeholder ? GetClip("") : null); }
            set
            {
                m_clip = value;
                if (value != null)
                {
                    clips[value.name] = value;
                }
            }
        }

        // On a placeholder the clips we don't have are blank ones of no length.
        public AnimationClip GetClip(string clipName)
        {
            AnimationClip c;
            if (!clips.TryGetValue(clipName, out c) && gameObject != null && gameObject.placeholder)
            {
                c = new AnimationClip();
                c.name = clipName;
                clips[clipName] = c;
            }
            return c;
        }

        public bool isPlaying
        {
            get { return m_playing != null && (Time.time < m_endTime || Loops(m_playing)); }
        }

        public bool IsPlaying(string clipName)
        {
            return m_playing == clipName && isPlaying;
        }

        bool Loops(string clipName)
        {
            AnimationClip c = GetClip(clipName);
            WrapMode mode = c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
            return c != null && c.length > 0f && (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever);
        }

        public bool Play()
        {
            return m_clip != null ? Play(m_clip.name) : gameObject != null && gameObject.placeholder && Play("");
        }

        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            if (c == null)
            {
                return false;
            }
            m_playing = animation;
            m_endTime = Time.time + c.length;
            return true;
        }

        // Plays the clip once the one playing now has ended.
        public void PlayQueued(string animation)
        {
            // The queued clip counts as playing at once, where Unity plays the current one out
            // first: A (2 s) started at time 0 and B (3 s) queued at 1 gives IsPlaying("A") false
            // from 1 and an end time of 5.
            float start = isPlaying ? m_endTime : Time.time;
            if (Play(animation))
            {
                m_endTime = start + GetClip(animation).length;
            }
        }

        public void Stop()
        {
            m_playing = null;
        }

        public void Stop(string clipName)
        {
            if (m_playing == clipName)
            {
                m_playing = null;
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();
        public float speed = 1f;

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void Play(string stateName)
        {
            // Unity's Play switches to the named state; here it only clears the stored triggers.
            triggers.Clear();
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        // Linear between the keys; flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    // Unity's curve eases between keys along their tangents, so values between
                    // keys differ from this straight blend.
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;

        public GameObject gameObject
        {
            get { return collider == null ? null : collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = -1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        Material m_material;

        public Material sharedMaterial
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public Material[] sharedMaterials
        {
            get { return m_material == null ? new Material[0] : new Material[] { m_material }; }
        }

        public Material material
        {
            // Returns the shared material itself, while Unity's material first makes a copy of the
            // shared one for this renderer.
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        bool m_playing;
        public float duration = 1f;
        public bool loop;

        public bool isPlaying
        {
            // Stays true until Stop or Pause, whereas a non-looping Unity system stops once its
            // particles are gone.
            get { return m_playing; }
        }

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void Pause()
        {
            m_playing = false;
        }

        public void Clear()
        {
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        float m_endTime = float.NegativeInfinity;
        bool m_playing;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;

        public bool isPlaying
        {
            get { return m_playing && clip != null && (loop || Time.time < m_endTime); }
        }

        public void Play()
        {
            m_playing = true;
            m_endTime = Time.time + (clip == null ? 0f : clip.length);
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void Pause()
        {
            Stop();
        }
    }
}
