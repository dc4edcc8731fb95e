// Stand-in for the Unity engine (no engine runs here): audio, animation, video, timeline, UI,
// analytics and the Android bridge, keeping only the state that the scripts read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named blank placeholder: there is no sound data.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored and read back here; Unity accepts only parameters defined in the
        /// controller and warns about others.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    /// <summary>
    /// Only the Android host's activity is there, and only on Android; its StopUnity hands control
    /// back to the host app, which ends the player.
    /// </summary>
    public class AndroidJavaObject
    {
        protected string className;

        public AndroidJavaObject(string className)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new Exception("AndroidJavaObject is only available on Android");
            }
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            // Only StopUnity on the current activity works here, and any other class or method
            // throws; Unity's bridge calls the Java method of that name.
            if (className != "activity" || methodName != "StopUnity")
            {
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            }
            Debug.Log("StopUnity: control goes back to the host app");
            Application.isPlaying = false;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
            {
                throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
            }
            return (T)(object)new AndroidJavaObject("activity");
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => calls.ForEach(c => c());
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = true;
            isPlaying = false;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public event Action<PlayableDirector> played;

        public void Play()
        {
            state = PlayState.Playing;
            played?.Invoke(this);
        }

        public void Stop() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static bool enabled = true, deviceStatsEnabled = true, initializeOnStartup = true, limitUserTracking;
    }

    public static class PerformanceReporting
    {
        public static bool enabled = true;
    }
}
