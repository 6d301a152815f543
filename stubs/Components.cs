// Stand-in for the Unity engine's built-in components that the game's scripts use. There is no
// animator controller, audio output, navmesh, physics or renderer: each keeps the state that the
// scripts read and write, and a host sets what those systems would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        AnimatorStateInfo state;

        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;

        /// <summary>
        /// Sets the current state, as the controller asset that is not here would.
        /// </summary>
        public void SetState(string name, string tag) => state = new AnimatorStateInfo(name, tag);

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name, tag;

        internal AnimatorStateInfo(string name, string tag)
        {
            this.name = name;
            this.tag = tag;
        }

        public bool IsName(string name) => this.name == name;
        public bool IsTag(string tag) => this.tag == tag;
    }

    public class StateMachineBehaviour : Object { }

    public enum WrapMode { Default, Loop }

    /// <summary>
    /// The legacy animation component: it remembers the clip it last crossfaded to.
    /// </summary>
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        string current;

        public void CrossFade(string animation) => current = animation;
        public bool IsPlaying(string name) => current == name;
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Records each clip it is asked to play with its volume, so that a run can show it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played.Add((clip, volumeScale));
        public void PlayDelayed(float delay) => played.Add((clip, volume));
        public void PlayScheduled(double time) => played.Add((clip, volume));
        public void Stop() { }

        internal override Component Clone()
        {
            var copy = (AudioSource)base.Clone();
            copy.played = new List<(AudioClip, float)>();
            return copy;
        }
    }

    public class Collider : Behaviour { }

    /// <summary>
    /// Move moves the body; the ground is at y = 0.
    /// </summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0;
            p.y = isGrounded ? 0 : p.y;
            transform.position = p;
        }
    }

    public class Camera : Behaviour { }

    public class SpriteRenderer : Behaviour { }

    public class SkinnedMeshRenderer : Behaviour { }

    /// <summary>
    /// No navmesh: the agent moves its body straight toward its destination on the ground plane at
    /// speed while updatePosition, turns it to face the destination while updateRotation, and stops
    /// at stoppingDistance.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public Vector3 velocity;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        Vector3 Remaining()
        {
            var d = destination.GetValueOrDefault(transform.position) - transform.position;
            d.y = 0;
            return d;
        }

        public Vector3 desiredVelocity
        {
            get
            {
                var d = Remaining();
                return d.magnitude > stoppingDistance ? d / d.magnitude * speed : Vector3.zero;
            }
        }

        internal override void Tick(float deltaTime)
        {
            var d = Remaining();
            velocity = desiredVelocity;
            if (updatePosition && d.magnitude > stoppingDistance)
            {
                transform.position += d / d.magnitude * System.Math.Min(speed * deltaTime, d.magnitude - stoppingDistance);
            }
            if (updateRotation && d.magnitude > 0)
            {
                transform.rotation = Quaternion.LookRotation(d);
            }
        }
    }
}
