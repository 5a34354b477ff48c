// Part of the Unity engine stand-in: Time, coroutines and yield instructions, and the frame loop.

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameLength = 1f / 60f;

        internal static double _time;
        internal static double _unscaledTime;
        private static float _timeScale = 1f;
        private static float _deltaTime;
        private static int _frameCount;

        public static float deltaTime { get { return _deltaTime; } }
        public static float fixedDeltaTime { get; set; }
        public static float maximumDeltaTime { get; set; }
        public static int frameCount { get { return _frameCount; } }

        public static float timeScale
        {
            get { return _timeScale; }
            set
            {
                if (value < 0f)
                {
                    Debug.LogError("Time.timeScale can't be negative.");
                    return;
                }
                _timeScale = value;
            }
        }

        internal static void Reset()
        {
            _time = 0;
            _unscaledTime = 0;
            _timeScale = 1f;
            _deltaTime = 0f;
            _frameCount = 0;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }

        internal static void Advance()
        {
            _frameCount++;
            _deltaTime = FrameLength * _timeScale;
            _unscaledTime += FrameLength;
            _time += (double)FrameLength * _timeScale;
        }

        static Time()
        {
            Reset();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Routine,
            Custom
        }

        internal MonoBehaviour _owner;
        internal readonly System.Collections.Generic.Stack<System.Collections.IEnumerator> _stack = new System.Collections.Generic.Stack<System.Collections.IEnumerator>();
        internal bool _done;
        internal Wait _wait;
        internal int _yieldFrame;
        internal double _resumeAt;
        internal Coroutine _waitOn;
        internal CustomYieldInstruction _custom;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    internal static class Loop
    {
        internal static bool InFrame;

        internal static void Frame()
        {
            InFrame = true;
            try
            {
                Time.Advance();
                Input.BeginFrame();
                Physics2D.Step(Time.deltaTime);
                Runtime.RunStarts();
                Runtime.RunMessage("Update");
                Runtime.RunCoroutines(false);
                Runtime.RunInvokes();
                Runtime.RunMessage("LateUpdate");
                Runtime.RunCoroutines(true);
                Runtime.RunDestroys();
                SceneManager_Load();
                Input.EndFrame();
            }
            finally
            {
                InFrame = false;
            }
        }

        private static void SceneManager_Load()
        {
            UnityEngine.SceneManagement.SceneManager.RunPendingLoad();
        }
    }
}
