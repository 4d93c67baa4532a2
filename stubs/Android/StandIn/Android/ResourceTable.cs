// Stand-in support: the app's resources — ids and names from its generated Resource class, values (strings, dimensions,
// colours, integers, booleans) from its values/*.xml files, and the files of its layout/menu/... folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIn.Android
{
    public sealed class ResourceTable
    {
        private readonly Dictionary<string, Dictionary<string, int>> _idsByKind = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, (string Kind, string Name)> _names = new Dictionary<int, (string, string)>();
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> _stringArrays = new Dictionary<string, string[]>();
        private readonly Dictionary<string, string> _dimens = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _colors = new Dictionary<string, string>();
        private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int[]> _styleables = new Dictionary<string, int[]>(StringComparer.Ordinal);
        private int _nextGeneratedId = 0x7f200000;

        /// <summary>Reads the ids of <paramref name="resourceType"/> (nested classes Layout, Id, String, ...) and the files under <paramref name="resourceDirectory"/>.</summary>
        public ResourceTable(Type resourceType, string resourceDirectory)
        {
            ResourceDirectory = resourceDirectory;
            if (resourceType != null)
            {
                foreach (var kind in resourceType.GetNestedTypes(BindingFlags.Public))
                {
                    var ids = new Dictionary<string, int>(StringComparer.Ordinal);
                    foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (field.FieldType == typeof(int[]) && kind.Name == "Styleable") _styleables[field.Name] = (int[])field.GetValue(null);
                        if (field.FieldType != typeof(int)) continue;
                        int value = (int)field.GetValue(null);
                        ids[field.Name] = value;
                        if (kind.Name != "Styleable" && !_names.ContainsKey(value)) _names[value] = (KindName(kind.Name), field.Name);
                    }
                    _idsByKind[KindName(kind.Name)] = ids;
                }
            }
            if (resourceDirectory != null && Directory.Exists(resourceDirectory)) LoadValues(resourceDirectory);
        }

        public string ResourceDirectory { get; private set; }

        private static string KindName(string className)
        {
            switch (className)
            {
                case "Animation": return "anim";
                case "Animator": return "animator";
                case "Attribute": return "attr";
                case "Boolean": return "bool";
                case "Dimension": return "dimen";
                default: return className.ToLowerInvariant();
            }
        }

        private void LoadValues(string directory)
        {
            var valuesDir = Path.Combine(directory, "values");
            if (!Directory.Exists(valuesDir)) return;
            foreach (var file in Directory.GetFiles(valuesDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                var root = XDocument.Load(file).Root;
                foreach (var element in root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    if (name == null) continue;
                    switch (element.Name.LocalName)
                    {
                        case "string": _strings[name] = Unescape(element.Value); break;
                        case "string-array": _stringArrays[name] = element.Elements("item").Select(i => Unescape(i.Value)).ToArray(); break;
                        case "dimen": _dimens[name] = element.Value.Trim(); break;
                        case "color": _colors[name] = element.Value.Trim(); break;
                        case "integer": _integers[name] = int.Parse(element.Value.Trim(), CultureInfo.InvariantCulture); break;
                        case "bool": _bools[name] = element.Value.Trim() == "true"; break;
                    }
                }
            }
        }

        private static string Unescape(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"') text = text.Substring(1, text.Length - 2);
            return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
        }

        // ------------------------------------------------------------ ids and names

        /// <summary>The attribute ids of a styleable (Resource.Styleable.NAME), or null when the Resource class lacks it.</summary>
        public int[] GetStyleable(string name)
        {
            return _styleables.TryGetValue(name, out var attrs) ? attrs : null;
        }

        public int? GetId(string kind, string name)
        {
            if (_idsByKind.TryGetValue(kind, out var ids) && ids.TryGetValue(name, out var id)) return id;
            return null;
        }

        /// <summary>The id for "@+id/name", "@id/name", "@string/name", "@android:id/..."; new ids are made for names the Resource class lacks.</summary>
        public int? ResolveReference(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@') return null;
            var body = reference.Substring(1).TrimStart('+');
            int colon = body.IndexOf(':');
            bool framework = false;
            if (colon >= 0)
            {
                framework = body.Substring(0, colon) == "android";
                body = body.Substring(colon + 1);
            }
            int slash = body.IndexOf('/');
            if (slash < 0) return null;
            string kind = body.Substring(0, slash), name = body.Substring(slash + 1);
            if (framework && kind == "id") return FrameworkIds.Get(name);
            var id = GetId(kind, name);
            if (id.HasValue) return id;
            if (!_idsByKind.TryGetValue(kind, out var ids)) _idsByKind[kind] = ids = new Dictionary<string, int>(StringComparer.Ordinal);
            int generated = _nextGeneratedId++;
            ids[name] = generated;
            _names[generated] = (kind, name);
            return generated;
        }

        public string NameOf(int id)
        {
            return _names.TryGetValue(id, out var entry) ? entry.Name : FrameworkIds.NameOf(id);
        }

        public string KindOf(int id)
        {
            return _names.TryGetValue(id, out var entry) ? entry.Kind : null;
        }

        /// <summary>The name of a view id (null for views without one).</summary>
        public string NameOfId(int id)
        {
            if (id == -1 || id == 0) return null;
            if (_names.TryGetValue(id, out var entry)) return entry.Name;
            return FrameworkIds.NameOf(id);
        }

        // ------------------------------------------------------------ values

        public string GetString(int id)
        {
            var name = NameOf(id);
            if (name == null) throw new global::Android.Content.Res.Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            return GetStringByName(name) ?? throw new global::Android.Content.Res.Resources.NotFoundException("String resource " + name + " has no value in values/strings.xml");
        }

        public string GetStringByName(string name)
        {
            return _strings.TryGetValue(name, out var value) ? value : null;
        }

        public string[] GetStringArray(int id)
        {
            var name = NameOf(id);
            return name != null && _stringArrays.TryGetValue(name, out var values) ? values : new string[0];
        }

        public float? GetDimensionByName(string name)
        {
            return _dimens.TryGetValue(name, out var value) ? LayoutAttributes.ParseDimension(value) : (float?)null;
        }

        public float GetDimension(int id)
        {
            // The framework's notification large icon is 64dp square.
            if (id == global::Android.Resource.Dimension.NotificationLargeIconWidth || id == global::Android.Resource.Dimension.NotificationLargeIconHeight) return 64 * Screen.Density;
            var name = NameOf(id);
            return name != null ? GetDimensionByName(name) ?? 0f : 0f;
        }

        public int? GetIntegerByName(string name)
        {
            return _integers.TryGetValue(name, out var value) ? value : (int?)null;
        }

        public int GetInteger(int id)
        {
            var name = NameOf(id);
            return name != null && _integers.TryGetValue(name, out var value) ? value : 0;
        }

        public bool GetBoolean(int id)
        {
            var name = NameOf(id);
            return name != null && _bools.TryGetValue(name, out var value) && value;
        }

        public int GetColor(int id)
        {
            var name = NameOf(id);
            if (name != null && _colors.TryGetValue(name, out var value)) return ParseColor(value);
            return unchecked((int)0xff000000);
        }

        public static int ParseColor(string value)
        {
            if (value == null || !value.StartsWith("#", StringComparison.Ordinal)) return unchecked((int)0xff000000);
            var hex = value.Substring(1);
            if (hex.Length == 3) hex = "ff" + string.Concat(hex.Select(c => new string(c, 2)));
            else if (hex.Length == 6) hex = "ff" + hex;
            return unchecked((int)uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        // ------------------------------------------------------------ files

        /// <summary>The file of a layout, menu, xml or raw resource: res/KIND/NAME.(xml|axml|...).</summary>
        public string FindFile(int id)
        {
            if (!_names.TryGetValue(id, out var entry) || ResourceDirectory == null) return null;
            return FindFile(entry.Kind, entry.Name);
        }

        public string FindFile(string kind, string name)
        {
            if (ResourceDirectory == null) return null;
            var dir = Path.Combine(ResourceDirectory, kind);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
        }

        private static class FrameworkIds
        {
            private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>
            {
                { "content", 16908290 },
                { "home", 16908332 },
                { "list", 16908298 },
                { "text1", 16908308 },
                { "text2", 16908309 },
                { "empty", 16908292 },
                { "icon", 16908294 },
                { "title", 16908310 },
                { "button1", 16908313 },
                { "button2", 16908314 },
                { "button3", 16908315 },
                { "message", 16908299 },
                { "tabhost", 16908306 },
                { "tabcontent", 16908305 },
                { "tabs", 16908307 },
            };

            public static int Get(string name)
            {
                return Ids.TryGetValue(name, out var id) ? id : 16908000 + Math.Abs(name.GetHashCode() % 900);
            }

            public static string NameOf(int id)
            {
                foreach (var pair in Ids)
                {
                    if (pair.Value == id) return "android:" + pair.Key;
                }
                return null;
            }
        }
    }
}
