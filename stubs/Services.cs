// Stand-in for Unity's engine services: input, physics bodies, camera, rendering, sound, GUI,
// logging, the application, saved settings, resources and scene loading. No renderer, audio
// device or physics engine stands behind them: they keep the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        Space,
        UpArrow,
        DownArrow,
        W,
        S,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // The start sets what is held for each frame; Engine.Frame works out what was pressed.
    public static class Input
    {
        internal static bool mouseHeld;
        internal static bool mouseDown;
        internal static bool mouseUp;
        internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// No touches ever occur here, unlike Unity on a touch screen; only the mouse and keys are
        /// simulated.
        /// </summary>
        public static int touchCount => 0;

        public static Touch[] touches => new Touch[0];

        /// <summary>
        /// Only button 0, the left button, is simulated; other buttons always read false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// Only Jump is mapped, to Space; any other name gives false here, where Unity reports a
        /// button that is not set up as an error.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        public static float GetAxis(string axisName)
        {
            if (axisName != "Vertical")
            {
                return 0f;
            }
            // Jumps straight to 1, -1 or 0 with no smoothing, unlike Unity's GetAxis for keys;
            // other axes read 0.
            if (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W))
            {
                return 1f;
            }
            return GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? -1f : 0f;
        }
    }

    // A box: its world box is TransformPoint(center) with size times the world scale.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public bool detectCollisions = true;
        internal Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity += force / 60f;
            }
        }

        /// <summary>
        /// Does nothing here; in Unity a torque sets a body that is not kinematic spinning.
        /// </summary>
        public void AddTorque(Vector3 torque)
        {
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                var cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
                return cameraObject == null ? null : cameraObject.GetComponent<Camera>();
            }
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a shader for any name, where Unity returns null for one it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }

        /// <summary>
        /// Ignored here, while Unity stores the value on the material.
        /// </summary>
        public void SetFloat(string propertyName, float value)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool own;

        // Its own copy on first read, as in Unity.
        public Material material
        {
            get
            {
                if (!own && !(shared is null))
                {
                    shared = new Material(shared);
                    own = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                own = true;
            }
        }

        internal override void CopyFrom(Component source)
        {
            shared = ((Renderer)source).shared;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // What a frame holds: the engine names the frame it renders, Blit hands it on.
    public class RenderTexture : Object
    {
        public string content;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest)
        {
            dest.content = source.content;
        }

        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            dest.content = source.content + " through " + mat.name;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Stays playing for good here; Unity's system stops when a run that does not loop ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        bool playing;
        float startedAt;

        // A clip that does not loop ends after its length.
        public bool isPlaying => playing && (loop || clip == null || Time.time < startedAt + clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum TextAnchor
    {
        UpperLeft,
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.Labels.Add(text);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer,
    }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }
    }

    // Kept in memory and written to a key=value file in the working directory after each change.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (var line in File.ReadAllLines(FileName).Where(l => l.Contains('=')))
                        {
                            var split = line.IndexOf('=');
                            values[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(FileName, string.Empty);
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.resources.TryGetValue(path, out var asset) ? asset : null;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Done at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
