// Stand-in for the Unity engine (UnityEngine): the player loop that runs a frame, with time, input,
// the screen and random numbers. Engine is the stand-in's own class, for the host that drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
        static int frameCount;

        // Empties the scene, as a new start of the program would; saved preferences are read again.
        public static void Reset()
        {
            GameObject.scene.Clear();
            routines.Clear();
            doomed.Clear();
            Input.Clear();
            Time.time = 0f;
            PlayerPrefs.path = PlayerPrefs.path;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        // One frame: Awake and Start for new behaviours, physics, Update, coroutines, animators,
        // then the timed destroys.
        public static void Frame()
        {
            GameObject[] active = GameObject.scene.Where(g => g.activeInHierarchy).ToArray();
            MonoBehaviour[] behaviours = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake", null);
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.Call("Start", null);
            }
            foreach (Rigidbody2D body in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
                body.Step(Time.deltaTime);
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
                b.Call("Update", null);
            Input.Clear();
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r))
                    continue;
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frameCount && Time.time >= r.wakeAt)
                    Advance(r);
            }
            foreach (Animator animator in active.Select(g => g.GetComponent<Animator>()).Where(a => a != null && a.enabled))
                animator.Step(Time.deltaTime);
            frameCount++;
            Time.time += Time.deltaTime;
            foreach ((GameObject obj, float at) in doomed.Where(d => d.at <= Time.time).ToArray())
            {
                doomed.Remove((obj, at));
                obj.destroyed = true;
                GameObject.scene.Remove(obj);
            }
        }

        internal static void DestroyLater(GameObject obj, float t)
        {
            doomed.Add((obj, Time.time + t));
        }

        // A coroutine runs to its first yield at once, as in Unity.
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopRoutine(IEnumerator body)
        {
            routines.RemoveAll(r => r.body == body);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeAt = Time.time + (wait == null ? 0f : wait.seconds - 1e-4f);
            r.frame = frameCount;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Each frame lasts exactly 0.02 seconds in this stub, whereas Unity measures the real time
        /// between frames.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// These values are fixed at 1280 by 720 in this stub, whereas Unity reports the size of
        /// the actual screen or window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum KeyCode { M = 109, Z = 122 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host's input for the next frame. A touch is reported as a mouse click too, as Unity does on a phone.
    public static class Input
    {
        static readonly List<Touch> frameTouches = new List<Touch>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouseDown;

        public static Touch[] touches { get { return frameTouches.ToArray(); } }
        public static int touchCount { get { return frameTouches.Count; } }
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can report a press in this stub, whereas Unity also reports the right
            // (1) and middle (2) buttons.
            return button == 0 && mouseDown;
        }

        public static void Tap(Vector2 position)
        {
            frameTouches.Add(new Touch { position = position, phase = TouchPhase.Began });
            Click(position);
        }

        public static void Click(Vector2 position)
        {
            mousePosition = position;
            mouseDown = true;
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        internal static void Clear()
        {
            frameTouches.Clear();
            keys.Clear();
            mouseDown = false;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            // max is never returned here, since NextDouble stays below 1, whereas Unity's float
            // Range can return max.
            return min + (float)generator.NextDouble() * (max - min);
        }

        // The upper bound is left out, and an empty range gives min, as in Unity.
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }
}
