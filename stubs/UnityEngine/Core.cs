// Stands in for the Unity engine: cameras, sound sources, the screen, time, maths and logging.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in GameObject.ActiveSceneObjects())
                {
                    Camera camera = gameObject.GetComponent<Camera>();
                    // The Camera's enabled flag is not checked here, while Unity's main returns
                    // only an enabled camera.
                    if (camera != null && gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// One world unit is one pixel.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // The camera's position and projection are ignored here, unlike Unity, which projects
            // the point through them.
            return position;
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// Nothing is heard: a source only knows what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool m_playing;

        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying
        {
            get
            {
                return m_playing && enabled;
            }
        }

        public void Play()
        {
            // Playing stays set after a non-looping clip would end, where Unity's isPlaying turns
            // false.
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The point less the rect's position.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera camera, out Vector2 localPoint)
        {
            // The camera, pivot and rotation are ignored and the result is always true, where
            // Unity can return false.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Applied at once, with fullscreen ignored, while Unity applies a new resolution when
            // the frame ends.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        /// <summary>
        /// The length of the current frame.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup
        {
            get
            {
                return (float)s_clock.Elapsed.TotalSeconds;
            }
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        public static float value
        {
            get
            {
                // NextDouble stays below 1, so 1 never comes, though Unity's value can be 1, and
                // Range(float) never gives its maximum.
                return (float)s_random.NextDouble();
            }
        }

        /// <summary>
        /// The maximum is excluded; Range(n, n) gives n.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return s_random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + value * (maxInclusive - minInclusive);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only the Default and UI layers exist; any other name gives -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default":
                    return 0;
                case "UI":
                    return 5;
                default:
                    return -1;
            }
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
