// Stand-in for the Unity engine (UnityEngine): the physics, animation, sound and sprite components
// that the game's scripts use. Contacts are not detected here: the host sends them as messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;

        // A force acts for one physics step.
        public void AddForce(Vector2 force)
        {
            velocity += force * (Time.fixedDeltaTime / mass);
        }

        internal void Step(float deltaTime)
        {
            if (!isKinematic)
                velocity.y -= 9.81f * gravityScale * deltaTime;
            transform.position += (Vector3)(velocity * deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;

        public Collision2D(Collider2D collider, Vector2 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    // The clips stand for the scene's animator controller: each has a length and may call an event
    // method on its object when it ends.
    public class Animator : Behaviour
    {
        Dictionary<string, (float length, string eventName)> clips = new Dictionary<string, (float, string)>();
        public string defaultClip;
        public float speed = 1f;
        public string currentClip { get; private set; }
        float clipTime;
        bool begun;

        public void AddClip(string clipName, float length, string eventName = null)
        {
            clips[clipName] = (length, eventName);
        }

        public void Play(string stateName)
        {
            begun = true;
            currentClip = stateName;
            clipTime = 0f;
        }

        internal void Step(float deltaTime)
        {
            if (!begun)
                Play(defaultClip);
            (float length, string eventName) clip;
            if (currentClip == null || !clips.TryGetValue(currentClip, out clip) || clipTime >= clip.length && clipTime > 0f)
                return;
            clipTime += deltaTime * speed;
            if (clipTime >= clip.length && clip.eventName != null)
                gameObject.SendMessage(clip.eventName);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        // Stand-in only: how often the source was played, as a listener would have heard it.
        public int timesPlayed;

        public void Play()
        {
            isPlaying = true;
            timesPlayed++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
