// Stand-in for the Unity engine (no Unity here): the UI, sound, animation and navigation
// components that the scripts use. There is no screen or sound device: the host shows the UI as
// text, sound is not played, and art is a blank placeholder with a name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Canvas : Component
    {
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear
    }

    public class AudioSource : Component
    {
        public AudioRolloffMode rolloffMode;

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Animation : Component
    {
        public AnimationClip clip;
        internal string playing;

        public void Play() => playing = clip.name;

        public void CrossFade(string animation) => playing = animation;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call) => calls.Add(call);

        public void Invoke() => Array.ForEach(calls.ToArray(), call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.AI
{
    // Moves its object straight toward the destination at its speed; there is no navigation mesh.
    public class NavMeshAgent : MonoBehaviour
    {
        public Vector3 destination;
        public float speed;

        public Vector3 desiredVelocity
        {
            get
            {
                Vector3 way = destination - transform.position;
                return way.magnitude < 1e-3f ? new Vector3() : way * (speed / way.magnitude);
            }
        }

        void Update()
        {
            Vector3 way = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = step >= way.magnitude ? destination : transform.position + way * (step / way.magnitude);
        }
    }
}
