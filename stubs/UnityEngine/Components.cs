// A stand-in for the Unity engine: the components that the scripts set and read, holding values only.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
    }

    public class MeshRenderer : Behaviour
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, isPlaying;
        /// <summary>
        /// Play only sets isPlaying, which then stays true; Unity clears isPlaying once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Holds the state played and the triggers set; a one-shot state goes back to Idle after its length.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, float> oneShot = new Dictionary<string, float>();
        public readonly List<string> triggers = new List<string>();
        string state;
        float entered;

        public string State
        {
            get
            {
                if (state != null && oneShot.TryGetValue(state, out var length) && Time.time - entered >= length)
                    state = "Idle";
                return state;
            }
        }

        public void Play(string stateName)
        {
            if (State != stateName)
            {
                state = stateName;
                entered = Time.time;
            }
        }

        /// <summary>
        /// Triggers pile up in this list and are never used up, unlike Unity, where a transition
        /// that consumes a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(State);
    }

    public class Rigidbody2D : Behaviour
    {
        public Vector2 velocity;
    }

    /// <summary>A box of its object's |localScale| around its position.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CapsuleCollider2D : Collider2D { }

    public struct ContactPoint2D { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Behaviour { }
}
