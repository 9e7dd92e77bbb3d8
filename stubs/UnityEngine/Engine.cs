// Stand-in for the rest of the Unity engine the project calls: logging, saved values, Resources, JSON,
// time, screen, input, camera, physics components, web camera, Java bridge and scene management.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.log.Add(message?.ToString());
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) => Log("Warning: " + message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Kept in memory for the life of the world.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Nothing reaches disk here; Unity keeps these values across runs.
        /// </summary>
        internal static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static bool HasKey(string key) => s_values.ContainsKey(key);
        public static void SetInt(string key, int value) => s_values[key] = value;
        public static int GetInt(string key) => s_values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => s_values[key] = value;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>Reads Resources/ beside the running program: .json, .txt and .xml as TextAsset, .prefab as a blank
    /// GameObject holding the components the file names, one full type name a line.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!s_cache.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string found = new[] { ".json", ".txt", ".xml", ".prefab" }.Select(e => file + e).FirstOrDefault(File.Exists);
                if (found == null)
                    return null;
                if (found.EndsWith(".prefab"))
                {
                    GameObject prefab = new GameObject(Path.GetFileName(path), false);
                    foreach (string line in File.ReadAllLines(found).Where(l => l.Trim() != ""))
                        prefab.AddComponent(Host.FindType(line.Trim()));
                    asset = prefab;
                }
                else
                    asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
                s_cache[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    /// <summary>Hands on to Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft reads dictionaries and properties, which Unity's JsonUtility does not.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here; in Unity it is the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 30f;
        public static float time { get; internal set; }
        internal static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity reports the device's screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum UserAuthorization { WebCam = 1 }

    public static class Application
    {
        public static bool isEditor => Host.isEditor;
        /// <summary>The prompt stays open until the host grants the permission.</summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) => new AsyncOperation(() => Host.cameraAuthorized);
        public static bool HasUserAuthorization(UserAuthorization mode) => Host.cameraAuthorized;
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.vibrations++;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude => Host.gyroAttitude;
    }

    public static class Input
    {
        public static readonly Gyroscope gyro = new Gyroscope();
        /// <summary>
        /// Only button 0 can be down here; Unity reports buttons 1 and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.mouseButtonDown;
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera of the first active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>The frame moves the body by its velocity; forces change the velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true, isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                // Unity applies Force and Acceleration over the physics step, fixedDeltaTime, not
                // the frame time used here.
                case ForceMode.Force: velocity += force / mass * Time.deltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }

        internal Collision(Collider collider, Vector3 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        readonly Func<bool> m_check;
        bool m_done;
        internal AsyncOperation(Func<bool> check) => m_check = check;
        public bool isDone => m_done || (m_done = m_check == null || m_check());
    }

    public class Texture : Object { }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>
        /// The requested size and rate are ignored here; Unity passes them to the device as
        /// requests.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) => name = deviceName;
        public static WebCamDevice[] devices => Host.cameraNames.Select(n => new WebCamDevice { name = n }).ToArray();
        bool m_playing;

        /// <summary>The device counts the textures playing on it (Host.camerasPlaying).</summary>
        public void Play()
        {
            if (!m_playing)
                Host.camerasPlaying++;
            m_playing = true;
        }

        public void Stop()
        {
            if (m_playing)
                Host.camerasPlaying--;
            m_playing = false;
        }
        public int videoRotationAngle => Host.videoRotationAngle;
    }

    /// <summary>The Java side calls back through Invoke, which calls the proxy's own method of that name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) => this.javaInterface = javaInterface;

        public virtual void Invoke(string methodName, object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
    }

    /// <summary>Calls go to the C# class whose full name is the Java class's.</summary>
    public class AndroidJavaObject
    {
        protected Type m_class;

        public void CallStatic(string methodName, params object[] args) =>
            m_class.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(null, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => m_class = Host.FindType(className);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    /// <summary>Hands on to HttpClient; the reply is in by the frame after SendWebRequest.</summary>
    public class UnityWebRequest
    {
        static readonly HttpClient s_client = new HttpClient();
        string m_url;
        public readonly DownloadHandler downloadHandler = new DownloadHandler();
        public string error;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { m_url = uri };

        public AsyncOperation SendWebRequest()
        {
            var reply = s_client.GetStringAsync(m_url);
            return new AsyncOperation(() =>
            {
                try
                {
                    // Result blocks until the reply is in, so isDone is true at the first check;
                    // Unity's isDone never blocks.
                    downloadHandler.text = reply.Result;
                }
                catch (AggregateException e)
                {
                    error = e.InnerException.Message;
                }
                return true;
            });
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>The scene asked for is loaded at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static Scene GetActiveScene() => Host.activeScene;
    }
}
