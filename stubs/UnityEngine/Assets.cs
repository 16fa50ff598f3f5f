// Stands in for Unity's assets and platform services: Resources reads the Resources folder beside
// the build output, PlayerPrefs keeps its keys in a file, and Application, Input and AudioSource
// answer the Engine's player loop and write to the console.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly string root = Path.Combine(System.AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Assets<T>(Path.GetDirectoryName(path), Path.GetFileName(path) + ".*").FirstOrDefault();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Assets<T>(path, "*");
        }

        static T[] Assets<T>(string path, string pattern) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, pattern).OrderBy(file => file, System.StringComparer.Ordinal)
                            .Select(file => Asset(file) as T).Where(asset => asset != null).ToArray();
        }

        static Object Asset(string file)
        {
            Object asset;
            // Only these extensions give an asset here; Unity imports many more formats and also
            // makes TextAssets from files such as .json, .xml and .bytes.
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                    asset = new Sprite();
                    break;
                case ".wav":
                case ".mp3":
                    asset = new AudioClip();
                    break;
                case ".txt":
                case ".csv":
                    asset = new TextAsset { text = File.ReadAllText(file) };
                    break;
                default:
                    return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The file that holds the keys: PLAYERPREFS_FILE, or PlayerPrefs.txt beside the build output.
        /// </summary>
        public static string path = System.Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                                    ?? Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> keys = Read();
            keys[key] = value;
            // Each SetString writes the whole file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllLines(path, keys.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Swaps the scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.levelToLoad = index;
        }

        public static void OpenURL(string url)
        {
            // Only logs here; Unity hands the URL to the system to open.
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class Input
    {
        internal static KeyCode keyDown;
        internal static bool mouseUp;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }

        public static bool GetMouseButtonUp(int button)
        {
            // Only button 0 ever reports a release here, and GetKeyDown answers true for just one
            // key a frame.
            return mouseUp && button == 0;
        }

        internal static void Clear()
        {
            keyDown = KeyCode.None;
            mouseUp = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("AudioSource plays " + clip.name);
        }

        public void Stop()
        {
            Debug.Log("AudioSource stops");
        }
    }
}
