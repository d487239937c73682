// Stand-in for the UI framework's window layer (UIManager, AWindow, [UI], [TransformPath],
// Component<T>, UFlux.Load): a small replacement written for this port from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using BDFramework.ResourceMgr;
using UnityEngine;
using UnityEngine.UI;

namespace BDFramework.UFlux
{
    public enum UILayer { Bottom, Center, Top }

    /// <summary>Marks a window class with its id and its prefab path.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIAttribute : Attribute
    {
        public int Index { get; private set; }
        public string ResourcePath { get; private set; }
        public UIAttribute(int index, string resourcePath) { Index = index; ResourcePath = resourcePath; }
    }

    /// <summary>A field bound, once the prefab is loaded, to the node at this path below the root.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TransformPathAttribute : Attribute
    {
        public string Path { get; private set; }
        public TransformPathAttribute(string path) { Path = path; }
    }

    /// <summary>Marks a component class with its prefab path.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ComponentAttribute : Attribute
    {
        public string ResourcePath { get; private set; }
        public bool IsAsyncLoad { get; private set; }
        public ComponentAttribute(string resourcePath, bool isAsyncLoad = false) { ResourcePath = resourcePath; IsAsyncLoad = isAsyncLoad; }
    }

    public interface IWindow
    {
        Transform Transform { get; }
        void Init();
        void Destroy();
    }

    public class AWindow : IWindow
    {
        public string ResourcePath { get; private set; }
        public Transform Transform { get; private set; }
        public AWindow(string path) { ResourcePath = path; }

        internal bool Load()
        {
            GameObject go = BResources.Load<GameObject>(ResourcePath);
            if (go == null) { Debug.LogError("window prefab not found: " + ResourcePath); return false; }
            Transform = go.transform;
            UITools.BindTransformPaths(this, Transform);
            return true;
        }

        public virtual void Init() { }

        /// <summary>Called every frame through the game's GAME_Update event.</summary>
        public virtual void Update() { }

        public virtual void Destroy()
        {
            if (Transform != null) UnityEngine.Object.Destroy(Transform.gameObject);
        }
    }

    public class Component<T> where T : View.Props.PropsBase, new()
    {
        public Transform Transform { get; private set; }
        public T Props { get; private set; }
        public bool IsLoad { get { return Transform != null; } }

        /// <summary>Loads the prefab that the class's [Component] names.</summary>
        public Component()
        {
            var attr = (ComponentAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ComponentAttribute));
            GameObject go = attr == null ? null : BResources.Load<GameObject>(attr.ResourcePath);
            if (go != null) Transform = go.transform;
            Props = new T();
        }

        public virtual void Open() { Transform.gameObject.SetActive(true); }
    }

    static class UITools
    {
        internal static void BindTransformPaths(object target, Transform root)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attr = (TransformPathAttribute)Attribute.GetCustomAttribute(f, typeof(TransformPathAttribute));
                    if (attr == null) continue;
                    Transform node = root.Find(attr.Path);
                    object value = null;
                    if (node != null)
                        value = f.FieldType == typeof(GameObject) ? node.gameObject : (object)node.gameObject.GetComponent(f.FieldType);
                    if (value == null) Debug.LogError("[TransformPath] " + attr.Path + " (" + f.FieldType.Name + ") not found in " + root.name);
                    else f.SetValue(target, value);
                }
        }
    }

    /// <summary>Windows by id under the UIRoot object (with its CanvasScaler) and its layer nodes.</summary>
    public class UIManager
    {
        public static UIManager Inst { get; } = new UIManager();
        readonly Dictionary<int, UIAttribute> windowTypes = new Dictionary<int, UIAttribute>();
        readonly Dictionary<int, Type> windowClasses = new Dictionary<int, Type>();
        readonly Dictionary<int, AWindow> windows = new Dictionary<int, AWindow>();
        Transform root;

        /// <summary>The launcher hands over the classes of the code it runs; those with [UI] become windows.</summary>
        public void RegisterWindows(IEnumerable<Type> types)
        {
            foreach (Type t in types)
            {
                var attr = (UIAttribute)Attribute.GetCustomAttribute(t, typeof(UIAttribute));
                if (attr == null || !typeof(AWindow).IsAssignableFrom(t)) continue;
                windowTypes[attr.Index] = attr;
                windowClasses[attr.Index] = t;
            }
        }

        public Transform Root
        {
            get
            {
                if (root == null)
                {
                    var go = new GameObject("UIRoot", typeof(RectTransform), typeof(CanvasScaler));
                    root = go.transform;
                    foreach (string layer in Enum.GetNames(typeof(UILayer)))
                        new GameObject(layer, typeof(RectTransform)).transform.SetParent(root, false);
                }
                return root;
            }
        }

        public void LoadWindow(Enum index)
        {
            int id = Convert.ToInt32(index);
            if (windows.ContainsKey(id)) return;
            Type t;
            if (!windowClasses.TryGetValue(id, out t)) { Debug.LogError("no window registered for " + index); return; }
            var win = (AWindow)Activator.CreateInstance(t, windowTypes[id].ResourcePath);
            if (!win.Load()) return;
            win.Transform.SetParent(Root.Find(UILayer.Bottom.ToString()), false);
            win.Transform.gameObject.SetActive(false);
            windows[id] = win;
            win.Init();
        }

        /// <summary>Shows the window on top of its layer.</summary>
        public void ShowWindow(Enum index, bool resetMask = true, UILayer layer = UILayer.Bottom)
        {
            AWindow win;
            if (!windows.TryGetValue(Convert.ToInt32(index), out win)) return;
            win.Transform.SetParent(Root.Find(layer.ToString()), false);
            win.Transform.SetAsLastSibling();
            win.Transform.gameObject.SetActive(true);
        }

        /// <summary>Hides the window; it stays loaded.</summary>
        public void CloseWindow(Enum index, bool isMask = true)
        {
            AWindow win;
            if (windows.TryGetValue(Convert.ToInt32(index), out win) && win.Transform != null)
                win.Transform.gameObject.SetActive(false);
        }

        public void UnLoadWindow(Enum index)
        {
            AWindow win;
            int id = Convert.ToInt32(index);
            if (!windows.TryGetValue(id, out win)) return;
            windows.Remove(id);
            win.Destroy();
        }

        public IWindow GetWindow(int index)
        {
            AWindow win;
            return windows.TryGetValue(index, out win) ? win : null;
        }
    }

    public static class UFlux
    {
        public static T Load<T>(string path) where T : UnityEngine.Object { return BResources.Load<T>(path); }
    }
}

namespace BDFramework.UFlux.View.Props
{
    public class PropsBase { }
}
