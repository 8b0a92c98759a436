// Stands in for the Unity engine (UnityEngine): Resources, which loads assets from the Resources
// folder, and the reader that builds a view (.prefab text file) into a GameObject template.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] extensions = { ".prefab", ".txt", ".csv", ".xml", ".bytes", ".mat", ".shader", ".png", ".jpg", ".wav", ".mp3", ".ogg", ".ttf" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            cache.Clear();
        }

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string root = EngineHost.ResourcesPath;
            // a path that already names its file's extension, such as "Locale/English_LocaleText.csv"
            if (Array.IndexOf(extensions, Path.GetExtension(path).ToLowerInvariant()) >= 0 && File.Exists(Path.Combine(root, path)))
            {
                return LoadFile(Path.Combine(root, path));
            }
            foreach (string ext in extensions)
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                {
                    return LoadFile(file);
                }
            }
            return null;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> found = new List<Object>();
            string dir = Path.Combine(EngineHost.ResourcesPath, path ?? "");
            if (!Directory.Exists(dir))
            {
                return found.ToArray();
            }
            List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Array.IndexOf(extensions, Path.GetExtension(file).ToLowerInvariant()) < 0)
                {
                    continue;
                }
                Object asset = LoadFile(file);
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset))
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }

        private static Object LoadFile(string file)
        {
            string key = Path.GetFullPath(file);
            Object asset;
            if (cache.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab":
                    asset = ViewReader.Build(file, name);
                    break;
                case ".mat":
                    asset = new Material();
                    break;
                case ".shader":
                    asset = new Shader();
                    break;
                case ".png":
                case ".jpg":
                    Texture2D texture = new Texture2D();
                    texture.LoadImage(File.ReadAllBytes(file));
                    asset = texture;
                    break;
                case ".wav":
                case ".mp3":
                case ".ogg":
                    asset = new AudioClip { length = ClipLength(file) };
                    break;
                case ".ttf":
                    asset = new Font();
                    break;
                default:
                    asset = new TextAsset { text = File.ReadAllText(file, Encoding.UTF8) };
                    break;
            }
            if (!(asset is GameObject))
            {
                asset.name = name;
            }
            cache[key] = asset;
            return asset;
        }

        // A WAV file's length comes from its header; anything else (an empty placeholder) lasts a second.
        private static float ClipLength(string file)
        {
            byte[] d = File.ReadAllBytes(file);
            if (d.Length < 44 || Encoding.ASCII.GetString(d, 0, 4) != "RIFF" || Encoding.ASCII.GetString(d, 8, 4) != "WAVE")
            {
                return 1f;
            }
            int byteRate = 0;
            int pos = 12;
            while (pos + 8 <= d.Length)
            {
                string id = Encoding.ASCII.GetString(d, pos, 4);
                int size = BitConverter.ToInt32(d, pos + 4);
                if (id == "fmt " && pos + 16 <= d.Length)
                {
                    byteRate = BitConverter.ToInt32(d, pos + 16);
                }
                else if (id == "data" && byteRate > 0)
                {
                    return (float)size / byteRate;
                }
                pos += 8 + size + (size & 1);
            }
            return 1f;
        }
    }

    // Builds a view file into a GameObject tree that is not in the scene. The format is described
    // in the project's notes: one object a line, tabs for depth, " | " between segments.
    internal static class ViewReader
    {
        private sealed class Assignment
        {
            internal object target;
            internal MemberInfo member;
            internal string value;
            internal int line;
        }

        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        internal static GameObject Build(string file, string fileName)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            List<GameObject> stack = new List<GameObject>();
            List<Assignment> assignments = new List<Assignment>();
            GameObject root = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string raw = lines[i].TrimEnd();
                int depth = 0;
                while (depth < raw.Length && raw[depth] == '\t')
                {
                    depth++;
                }
                string body = raw.Substring(depth);
                if (body.Trim().Length == 0 || body.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                if (root == null ? depth != 0 : depth < 1 || depth > stack.Count)
                {
                    throw Fail(file, i + 1, "bad indentation (one root at depth 0, each child one tab deeper than its parent)");
                }
                string[] segments = body.Split(new[] { " | " }, StringSplitOptions.None);
                GameObject go = new GameObject(segments[0].Trim(), false);
                if (root == null)
                {
                    root = go;
                }
                else
                {
                    go.transform.SetParentRaw(stack[depth - 1].transform);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                for (int s = 1; s < segments.Length; s++)
                {
                    ReadSegment(go, segments[s].Trim(), file, i + 1, assignments);
                }
            }
            if (root == null)
            {
                return new GameObject(fileName, false);
            }
            foreach (Assignment a in assignments)
            {
                try
                {
                    FieldInfo f = a.member as FieldInfo;
                    Type type = f != null ? f.FieldType : ((PropertyInfo)a.member).PropertyType;
                    object value = Convert(a.value, type, root);
                    if (f != null)
                    {
                        f.SetValue(a.target, value);
                    }
                    else
                    {
                        ((PropertyInfo)a.member).SetValue(a.target, value, null);
                    }
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null)
                    {
                        e = e.InnerException;
                    }
                    throw Fail(file, a.line, a.member.Name + "=" + a.value + ": " + e.Message);
                }
            }
            return root;
        }

        private static Exception Fail(string file, int line, string message)
        {
            return new FormatException(file + ":" + line + ": " + message);
        }

        private static void ReadSegment(GameObject go, string segment, string file, int line, List<Assignment> assignments)
        {
            int eq = segment.IndexOf('=');
            int space = segment.IndexOf(' ');
            string key = eq > 0 && (space < 0 || eq < space) ? segment.Substring(0, eq) : null;
            string value = key == null ? null : segment.Substring(eq + 1).Trim();
            try
            {
                switch (key)
                {
                    case "pos":
                        go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3), null);
                        return;
                    case "rot":
                        go.transform.localRotation = (Quaternion)Convert(value, typeof(Quaternion), null);
                        return;
                    case "scale":
                        go.transform.localScale = (Vector3)Convert(value, typeof(Vector3), null);
                        return;
                    case "tag":
                        go.tag = value;
                        return;
                    case "layer":
                        int layer;
                        go.layer = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out layer) ? layer : LayerMask.NameToLayer(value);
                        return;
                    case "active":
                        go.activeSelf = bool.Parse(value);
                        return;
                }
            }
            catch (FormatException e)
            {
                throw Fail(file, line, segment + ": " + e.Message);
            }
            if (key != null)
            {
                throw Fail(file, line, "unknown attribute '" + key + "'");
            }
            string typeName = space < 0 ? segment : segment.Substring(0, space);
            Type type = FindComponentType(typeName);
            if (type == null || type == typeof(Transform) || type.IsAbstract)
            {
                throw Fail(file, line, "unknown component type '" + typeName + "'");
            }
            Component component = EngineHost.Attach(go, type);
            if (space < 0)
            {
                return;
            }
            foreach (string pair in segment.Substring(space + 1).Split(new[] { "; " }, StringSplitOptions.RemoveEmptyEntries))
            {
                int at = pair.IndexOf('=');
                if (at <= 0)
                {
                    throw Fail(file, line, "expected field=value, got '" + pair + "'");
                }
                string memberName = pair.Substring(0, at).Trim();
                object target = component;
                Type targetType = type;
                // "field.member" sets a member of a serializable class held in the field
                int dot = memberName.IndexOf('.');
                if (dot > 0)
                {
                    FieldInfo holder = type.GetField(memberName.Substring(0, dot), BindingFlags.Public | BindingFlags.Instance);
                    target = holder != null ? holder.GetValue(component) : null;
                    if (target == null)
                    {
                        throw Fail(file, line, "no object in field '" + memberName.Substring(0, dot) + "' on " + type.Name);
                    }
                    targetType = target.GetType();
                    memberName = memberName.Substring(dot + 1);
                }
                MemberInfo member = targetType.GetField(memberName, BindingFlags.Public | BindingFlags.Instance);
                if (member == null || ((FieldInfo)member).IsInitOnly || ((FieldInfo)member).IsLiteral)
                {
                    PropertyInfo p = targetType.GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
                    member = p != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 ? p : null;
                }
                if (member == null)
                {
                    throw Fail(file, line, "unknown field '" + memberName + "' on " + targetType.Name);
                }
                assignments.Add(new Assignment { target = target, member = member, value = pair.Substring(at + 1), line = line });
            }
        }

        private static Type FindComponentType(string name)
        {
            Type found;
            if (typeCache.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                typeCache[name] = found;
            }
            return found;
        }

        private static float[] Floats(string value, int min, int max)
        {
            string[] parts = value.Split(',');
            if (parts.Length < min || parts.Length > max)
            {
                throw new FormatException("expected " + min + (max > min ? " to " + max : "") + " numbers separated by ',', got '" + value + "'");
            }
            float[] result = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                result[i] = float.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            return result;
        }

        private static List<string> Elements(string value)
        {
            string v = value.Trim();
            if (v.Length < 2 || v[0] != '[' || v[v.Length - 1] != ']')
            {
                throw new FormatException("expected a list [a, b, c], got '" + value + "'");
            }
            List<string> list = new List<string>();
            string inner = v.Substring(1, v.Length - 2);
            if (inner.Trim().Length > 0)
            {
                list.AddRange(inner.Split(new[] { ", " }, StringSplitOptions.None));
            }
            return list;
        }

        private static object Convert(string value, Type type, GameObject root)
        {
            if (type.IsArray)
            {
                List<string> items = Elements(value);
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Convert(items[i], type.GetElementType(), root), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in Elements(value))
                {
                    list.Add(Convert(item, type.GetGenericArguments()[0], root));
                }
                return list;
            }
            if (type == typeof(string))
            {
                return value;
            }
            string v = value.Trim();
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (v.Length == 0 || v == "null")
                {
                    return null;
                }
                if (v[0] == '@')
                {
                    return Reference(v.Substring(1), type, root);
                }
                if (v[0] == '$')
                {
                    string path = v.Substring(1);
                    if (path.StartsWith("Resources/", StringComparison.Ordinal))
                    {
                        path = path.Substring("Resources/".Length);
                    }
                    Object asset = Resources.Load(path);
                    if (asset == null)
                    {
                        throw new FormatException("no resource '" + path + "'");
                    }
                    if (typeof(Component).IsAssignableFrom(type) && asset is GameObject)
                    {
                        asset = ((GameObject)asset).GetComponent(type);
                    }
                    if (asset == null || !type.IsInstanceOfType(asset))
                    {
                        throw new FormatException("resource '" + path + "' is not a " + type.Name);
                    }
                    return asset;
                }
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, v);
            }
            if (type == typeof(Vector2))
            {
                float[] f = Floats(v, 2, 2);
                return new Vector2(f[0], f[1]);
            }
            if (type == typeof(Vector3))
            {
                float[] f = Floats(v, 3, 3);
                return new Vector3(f[0], f[1], f[2]);
            }
            if (type == typeof(Quaternion))
            {
                float[] f = Floats(v, 3, 3);
                return Quaternion.Euler(f[0], f[1], f[2]);
            }
            if (type == typeof(Color))
            {
                float[] f = Floats(v, 3, 4);
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
            }
            if (type == typeof(Rect))
            {
                float[] f = Floats(v, 4, 4);
                return new Rect(f[0], f[1], f[2], f[3]);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(v);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
            }
            ConstructorInfo ctor = type.GetConstructor(new[] { typeof(string) });
            if (ctor != null)
            {
                return ctor.Invoke(new object[] { value });
            }
            // a serializable class as member:value pairs separated by spaces, such as an element of
            // an array of them: [left:Milk right:Ginger, left:Milk right:Milk]
            if (type.IsClass && type.IsSerializable && v.IndexOf(':') > 0)
            {
                object o = Activator.CreateInstance(type, true);
                foreach (string part in v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int colon = part.IndexOf(':');
                    FieldInfo f = colon > 0 ? type.GetField(part.Substring(0, colon), BindingFlags.Public | BindingFlags.Instance) : null;
                    if (f == null)
                    {
                        throw new FormatException("expected member:value of " + type.Name + ", got '" + part + "'");
                    }
                    f.SetValue(o, Convert(part.Substring(colon + 1), f.FieldType, root));
                }
                return o;
            }
            throw new FormatException("can't read a " + type.Name + " from '" + value + "'");
        }

        private static object Reference(string path, Type type, GameObject root)
        {
            path = path.Trim();
            Transform t = path.Length == 0 ? root.transform : root.transform.FindChild(path);
            if (t == null)
            {
                throw new FormatException("no object '" + path + "' in the view");
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return t.gameObject;
            }
            if (type == typeof(Transform))
            {
                return t;
            }
            Component c = t.gameObject.GetComponent(type);
            if (c == null)
            {
                throw new FormatException("object '" + path + "' has no " + type.Name);
            }
            return c;
        }
    }
}
