// Engine stand-in (Unity 4's UnityEngine): Resources.Load from the Resources/ folder next to the
// build output. A path names a file with any extension: text gives a TextAsset, .prefab a
// GameObject (the text form below), an image a Texture2D sized from its PNG header, a sound an
// AudioClip, a font a Font, a .renderTexture ("width height") a RenderTexture. A missing file gives
// null, as in Unity.
//
// Prefab text: one object a line, indented two spaces per child level:
//   Name [inactive] [pos=x,y,z] [rot=x,y,z] [scale=x,y,z] [layer=n] [Component(field=value,...)]...
// A name with spaces is written in double quotes ("UI Root").
// Components are found by class name in the engine and the game; a field value is converted to the
// field's type, and a field of an asset type (TerrainData, Texture...) loads that resource path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        internal static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object found;
            if (s_Cache.TryGetValue(key, out found) && found) return found;
            found = null;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                Object o = LoadFile(file, type);
                if (o != null && type.IsInstanceOfType(o)) { found = o; break; }
            }
            if (found != null) s_Cache[key] = found;
            return found;
        }

        static Object LoadFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".prefab": return Prefab.Parse(File.ReadAllLines(file), name);
                case ".png":
                case ".jpg":
                case ".tga":
                    byte[] b = File.ReadAllBytes(file);
                    Texture2D tex = new Texture2D(1, 1) { name = name };
                    // Only a PNG gets its width and height, read from its header, and no pixels
                    // are loaded; a JPG or TGA stays 1 by 1, while Unity imports the image data.
                    if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    {
                        tex.m_Width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                        tex.m_Height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                    }
                    return tex;
                case ".wav":
                case ".ogg":
                case ".mp3":
                    // The clip carries only its name here, with none of the audio data Unity would
                    // load.
                    return new AudioClip { name = name };
                case ".ttf":
                case ".otf":
                    // The font carries only its name, with none of the glyph data Unity would
                    // import.
                    return new Font { name = name };
                case ".rendertexture":
                    int[] wh = Array.ConvertAll(File.ReadAllText(file).Trim().Split(' '), int.Parse);
                    return new RenderTexture(wh[0], wh[1], 24) { name = name };
                default:
                    string text = File.ReadAllText(file).TrimStart('\uFEFF');
                    if (type == typeof(TerrainData)) return ParseTerrain(text, name);
                    return new TextAsset { name = name, m_Text = text };
            }
        }

        /// <summary>First line "sizeX sizeY sizeZ", then one row of heights (0..1) a line, north
        /// from z = 0.</summary>
        static TerrainData ParseTerrain(string text, string name)
        {
            string[] lines = text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            float[] size = Array.ConvertAll(lines[0].Trim().Split(' '), s => float.Parse(s, CultureInfo.InvariantCulture));
            int rows = lines.Length - 1, cols = lines[1].Trim().Split(' ').Length;
            float[,] h = new float[rows, cols];
            for (int r = 0; r < rows; r++)
            {
                string[] cells = lines[r + 1].Trim().Split(' ');
                for (int c = 0; c < cols; c++) h[r, c] = float.Parse(cells[c], CultureInfo.InvariantCulture);
            }
            TerrainData data = new TerrainData { name = name, size = new Vector3(size[0], size[1], size[2]) };
            data.SetHeights(0, 0, h);
            return data;
        }

        /// <summary>
        /// Nothing is unloaded and the cache keeps every loaded asset; the operation comes back
        /// already done, while Unity frees unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
    }

    internal static class Prefab
    {
        static readonly Regex s_Component = new Regex(@"^(\w+)\((.*)\)$");
        static readonly Regex s_FieldSplit = new Regex(@",(?=\s*\w+=)");

        internal static GameObject Parse(string[] lines, string rootName)
        {
            return ParseRoots(lines)[0];
        }

        /// <summary>Every line at depth 0 starts a new root.</summary>
        internal static List<GameObject> ParseRoots(string[] lines)
        {
            var stack = new List<GameObject>();
            var roots = new List<GameObject>();
            foreach (string raw in lines)
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                List<string> tokens = Tokens(raw.Trim());
                GameObject go = new GameObject(tokens[0].Trim('"'), true);
                if (depth == 0) roots.Add(go);
                else
                {
                    if (depth > stack.Count) depth = stack.Count;
                    go.transform.SetParent(stack[depth - 1].transform, false);
                }
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                for (int i = 1; i < tokens.Count; i++) Apply(go, tokens[i]);
            }
            return roots;
        }

        static List<string> Tokens(string line)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i <= line.Length; i++)
            {
                if (i < line.Length && line[i] == '"') quoted = !quoted;
                if (i == line.Length || (line[i] == ' ' && depth == 0 && !quoted))
                {
                    if (i > start) list.Add(line.Substring(start, i - start));
                    start = i + 1;
                }
                else if (line[i] == '(') depth++;
                else if (line[i] == ')') depth--;
            }
            return list;
        }

        static void Apply(GameObject go, string token)
        {
            if (token == "inactive") { go.m_ActiveSelf = false; return; }
            Match m = s_Component.Match(token);
            if (!m.Success)
            {
                int eq = token.IndexOf('=');
                string key = token.Substring(0, eq), val = token.Substring(eq + 1);
                if (key == "pos") go.transform.localPosition = (Vector3)Convert(val, typeof(Vector3));
                else if (key == "rot") go.transform.localEulerAngles = (Vector3)Convert(val, typeof(Vector3));
                else if (key == "scale") go.transform.localScale = (Vector3)Convert(val, typeof(Vector3));
                else if (key == "layer") go.layer = int.Parse(val);
                else if (key == "tag") go.tag = val;
                return;
            }
            Type type = Engine.FindComponentType(m.Groups[1].Value);
            if (type == null) throw new Exception("Prefab: no component class " + m.Groups[1].Value);
            Component c = go.GetComponent(type) ?? go.AddComponent(type);
            foreach (string field in s_FieldSplit.Split(m.Groups[2].Value))
            {
                if (field.Trim().Length == 0) continue;
                int eq = field.IndexOf('=');
                SetMember(c, field.Substring(0, eq).Trim(), field.Substring(eq + 1).Trim());
            }
        }

        internal static void SetMember(object target, string name, string value)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType)); return; }
            }
            throw new Exception("Prefab: " + target.GetType().Name + " has no field " + name);
        }

        static object Convert(string v, Type t)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return v;
            if (t == typeof(int)) return int.Parse(v, ci);
            if (t == typeof(float)) return float.Parse(v, ci);
            if (t == typeof(bool)) return v == "1" || v.ToLowerInvariant() == "true";
            if (t.IsEnum) return Enum.Parse(t, v);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(v, t);
            float[] f = Array.ConvertAll(v.Split(','), s => float.Parse(s, ci));
            if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
            if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
            if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
            throw new Exception("Prefab: cannot set a " + t.Name);
        }
    }
}
