// Stand-in for the engine's runtime services (Debug, Application, Screen, PlayerPrefs, Camera,
// textures, sprites, audio, WWW, the Android bridge): a small replacement written for this port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogException(Exception e) { Console.WriteLine("[Exception] " + e); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    /// <summary>
    /// Its streamingAssetsPath differs from Unity, where it is the project's StreamingAssets
    /// folder: here it is the Resources folder beside the program, the same one Resources.Load
    /// reads.
    /// </summary>
    public static class Application
    {
        /// <summary>Set by the host: true runs the game as in the editor.</summary>
        public static bool isEditor { get; set; }
        /// <summary>Set by the host (--platform).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>The folder the resources are read from: Resources beside the program.</summary>
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub, unlike Unity, which reports the current screen or
        /// window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value))); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.ContainsKey(key) && int.TryParse(Values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { float v; return Values.ContainsKey(key) && float.TryParse(Values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>The first active camera whose object is tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject root in PlayerLoop.roots)
                    if (root.tag == "MainCamera" && root.activeInHierarchy && root.GetComponent<Camera>() != null) return root.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>Perspective projection of a camera looking along +z: (0,0) bottom left, (1,1) top right, z the depth.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            // Uses only the camera's position and not its rotation, unlike Unity, which projects
            // through the camera's full transform.
            Vector3 d = p - transform.position;
            float h = (float)Math.Tan(fieldOfView * Math.PI / 360.0) * d.z;
            return new Vector3(0.5f + d.x / (h * aspect) / 2f, 0.5f + d.y / h / 2f, d.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public class Renderer : Component { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Pixels in rows, y = 0 the bottom row. PNG reading and writing hand on to the stb ports.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            // Always clamps out-of-range coordinates, unlike Unity, where the texture's wrap mode
            // decides between clamping and repeating.
            x = Math.Clamp(x, 0, width - 1);
            y = Math.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
        }
        /// <summary>
        /// Does nothing here: Unity uploads changed pixels to the graphics card, while this stub
        /// keeps one pixel array that SetPixel writes and GetPixel and EncodeToPNG read directly.
        /// </summary>
        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = img.Width;
            height = img.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = ToByte(c.r); data[i + 1] = ToByte(c.g); data[i + 2] = ToByte(c.b); data[i + 3] = ToByte(c.a);
                }
            using (var ms = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
                return ms.ToArray();
            }
        }
        static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot is ignored and not kept, unlike Unity, which stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>There is no sound device: the clip played is printed.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource plays " + (clip == null ? "nothing" : clip.name));
        }
    }

    /// <summary>Downloads for real; the request blocks until the reply is in.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly System.Net.Http.HttpClient http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public override bool keepWaiting { get { return false; } }

        public WWW(string url)
        {
            try
            {
                using (var reply = http.GetAsync(url).GetAwaiter().GetResult())
                {
                    bytes = reply.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        /// <summary>Drops the downloaded bytes (the stand-in holds nothing native).</summary>
        public void Dispose() { bytes = null; }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                if (bytes != null) tex.LoadImage(bytes);
                return tex;
            }
        }
    }

    /// <summary>The device stand-in: there is no Java runtime; each call is printed and answers a default.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Print(methodName, args); return Default<T>(className + "." + methodName); }
        public T GetStatic<T>(string fieldName) { Debug.Log("[Android] " + className + "." + fieldName); return Default<T>(className + "." + fieldName); }

        void Print(string methodName, object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }
        static T Default<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
