// Stand-in for the framework's resource manager, the unit-test attributes and its coroutine
// helper: a small replacement written for this port. Assets come from the engine stand-in's
// Resources folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace BDFramework.ResourceMgr
{
    public static class BResources
    {
        static string root = Application.streamingAssetsPath;
        static readonly Dictionary<string, UnityEngine.Object> cache = new Dictionary<string, UnityEngine.Object>();

        /// <summary>Sets the folder the assets are read from.</summary>
        public static void Load(string rootPath) { root = rootPath; }

        /// <summary>A prefab is a new tree on every load; other assets are kept until UnloadAll.</summary>
        public static T Load<T>(string path) where T : UnityEngine.Object
        {
            if (typeof(T) == typeof(GameObject)) return Resources.Load<T>(path);
            UnityEngine.Object hit;
            string key = typeof(T).Name + ":" + path;
            if (cache.TryGetValue(key, out hit) && hit != null) return hit as T;
            hit = Resources.Load<T>(path);
            if (hit != null && !(hit is GameObject)) cache[key] = hit;
            return hit as T;
        }

        public static void UnloadAll() { cache.Clear(); }

        /// <summary>Loads on the next frame and hands the asset to the callback.</summary>
        public static void AsyncLoad<T>(string path, Action<T> callback) where T : UnityEngine.Object
        {
            PlayerLoop.StartCoroutine(Later(() => callback(Load<T>(path))));
        }

        /// <summary>Loads the assets one a frame; onProcess gets (done, total), onComplete all of them by path.</summary>
        public static void AsyncLoad(IList<string> paths, Action<IDictionary<string, UnityEngine.Object>> onComplete, Action<int, int> onProcess = null)
        {
            PlayerLoop.StartCoroutine(LoadAll(paths, onComplete, onProcess));
        }

        static IEnumerator LoadAll(IList<string> paths, Action<IDictionary<string, UnityEngine.Object>> onComplete, Action<int, int> onProcess)
        {
            var loaded = new Dictionary<string, UnityEngine.Object>();
            foreach (string p in paths)
            {
                yield return null;
                loaded[p] = Load<UnityEngine.Object>(p);
                if (onProcess != null) onProcess(loaded.Count, paths.Count);
            }
            onComplete(loaded);
        }

        static IEnumerator Later(Action action)
        {
            yield return null;
            action();
        }

        /// <summary>The resource paths (no extension, '/' separated) of the files under a folder.</summary>
        public static string[] GetAssets(string folder)
        {
            string dir = Path.Combine(root, folder);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/'))
                .OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }
    }
}

namespace BDFramework.UnitTest
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class UnitTestAttribute : Attribute
    {
        public string Des { get; set; }
        public int Order { get; set; }
    }

    public static class Assert
    {
        public static int Failures { get; private set; }

        /// <summary>Prints pass, or the failure with its message.</summary>
        public static void Equals(object actual, object expected, string message)
        {
            if (object.Equals(actual, expected)) Debug.Log("[UnitTest] pass");
            else
            {
                Failures++;
                Debug.Log("[UnitTest] FAIL: " + message + " (got " + actual + ", expected " + expected + ")");
            }
        }
    }
}

public static class IEnumeratorTool
{
    public static Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(routine); }
}
