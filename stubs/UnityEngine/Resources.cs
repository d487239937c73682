// Stand-in for the engine's Resources: reads the project's Resources folder copied beside the
// program. A .png is a Texture2D or Sprite, a .wav an AudioClip, a .prefab text layout a new
// GameObject tree; a missing file gives null. A small replacement written for this port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            // Reads loose files from the Resources folder beside the program, unlike Unity, which
            // loads from assets packed into the build.
            string file = Path.Combine(Application.streamingAssetsPath, path);
            if ((type == typeof(Texture2D) || type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Object)) && File.Exists(file + ".png"))
            {
                var tex = new Texture2D(1, 1) { name = Path.GetFileName(path) };
                tex.LoadImage(File.ReadAllBytes(file + ".png"));
                return type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
            }
            // The clip returned holds only a name and no sample data, unlike Unity, which loads
            // the sound itself.
            if ((type == typeof(AudioClip) || type == typeof(Object)) && File.Exists(file + ".wav"))
                return new AudioClip { name = Path.GetFileName(path) };
            // Each call builds and wakes a fresh object tree, unlike Unity, where Load returns the
            // same prefab asset, whose scripts don't run until it is instantiated.
            if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(file + ".prefab"))
                return LoadLayout(Path.GetFileName(path), File.ReadAllLines(file + ".prefab"));
            return null;
        }

        /// <summary>Builds the tree of a layout: "path : Component field=value ...", "path : hidden"; awakes it once the fields are set.</summary>
        static GameObject LoadLayout(string rootName, string[] lines)
        {
            PlayerLoop.loading++;
            var root = new GameObject(rootName, typeof(RectTransform));
            var links = new List<Action>();
            try
            {
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    int colon = line.IndexOf(" : ");
                    string path = colon < 0 ? line.TrimEnd(':', ' ') : line.Substring(0, colon).Trim();
                    GameObject node = Node(root, path);
                    List<string> tokens = Tokens(colon < 0 ? "" : line.Substring(colon + 3));
                    if (tokens.Count == 0) continue;
                    if (tokens[0] == "hidden") { node.SetActive(false); continue; }
                    Component c = tokens[0] == "RectTransform" || tokens[0] == "Transform" ? node.transform : node.AddComponent(ComponentType(tokens[0]));
                    foreach (string token in tokens.Skip(1))
                    {
                        int eq = token.IndexOf('=');
                        string member = token.Substring(0, eq), value = token.Substring(eq + 1);
                        Type t = MemberType(c, member);
                        if (typeof(Object).IsAssignableFrom(t))
                            links.Add(() => SetMember(c, member, Target(root, value, t)));
                        else
                            SetMember(c, member, Convert(value, t));
                    }
                }
                foreach (Action link in links) link();
            }
            finally { PlayerLoop.loading--; }
            PlayerLoop.Wake(root);
            return root;
        }

        static GameObject Node(GameObject root, string path)
        {
            Transform t = root.transform;
            if (path == "." || path == "") return root;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part, typeof(RectTransform)).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t.gameObject;
        }

        static List<string> Tokens(string s)
        {
            var list = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                if (char.IsWhiteSpace(s[i])) { i++; continue; }
                var sb = new System.Text.StringBuilder();
                bool quoted = false;
                for (; i < s.Length && (quoted || !char.IsWhiteSpace(s[i])); i++)
                {
                    if (s[i] == '"') quoted = !quoted;
                    else sb.Append(s[i]);
                }
                list.Add(sb.ToString());
            }
            return list;
        }

        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        static Type ComponentType(string name)
        {
            Type found;
            if (componentTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            if (found == null) throw new InvalidOperationException("layout names an unknown component: " + name);
            return componentTypes[name] = found;
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static Type MemberType(object target, string member)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
                if (f != null) return f.FieldType;
                PropertyInfo p = t.GetProperty(member, Members | BindingFlags.DeclaredOnly);
                if (p != null) return p.PropertyType;
            }
            throw new InvalidOperationException("layout names an unknown member: " + target.GetType().Name + "." + member);
        }

        static void SetMember(object target, string member, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, value); return; }
                PropertyInfo p = t.GetProperty(member, Members | BindingFlags.DeclaredOnly);
                if (p != null) { p.SetValue(target, value); return; }
            }
        }

        static object Target(GameObject root, string path, Type type)
        {
            Transform t = path == "." ? root.transform : root.transform.Find(path);
            if (t == null) return null;
            if (type == typeof(GameObject)) return t.gameObject;
            return t.gameObject.components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(string)) return value;
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                float[] v = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new float[3]).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
