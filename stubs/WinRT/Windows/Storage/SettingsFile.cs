// Stand-in helper for the Windows Runtime's application settings: keeps one settings tree
// (LocalSettings or RoamingSettings) in a JSON file and saves it on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Windows.Storage
{
    internal sealed class SettingsFile
    {
        private readonly string path;

        public SettingsFile(string path, ApplicationDataLocality locality)
        {
            this.path = path;
            this.Root = new ApplicationDataContainer(this, string.Empty, locality);
            this.Load();
        }

        public ApplicationDataContainer Root { get; private set; }

        /// <summary>Checks that a value is one the Windows Runtime can store as a setting.</summary>
        public static object Check(object value, bool allowComposite)
        {
            if (value == null || TypeName(value) != null)
            {
                return value;
            }

            var composite = value as ApplicationDataCompositeValue;
            if (composite != null && allowComposite)
            {
                // The setting keeps a copy: later changes to the caller's composite are not stored.
                var copy = new ApplicationDataCompositeValue();
                foreach (var pair in composite)
                {
                    copy.Load(pair.Key, pair.Value);
                }

                return copy;
            }

            throw new ArgumentException("Data of this type is not supported as a setting: " + value.GetType().FullName, "value");
        }

        public void Save()
        {
            lock (this)
            {
                var json = WriteContainer(this.Root).ToJsonString(new JsonSerializerOptions { WriteIndented = true });
                Directory.CreateDirectory(Path.GetDirectoryName(this.path));
                string temp = this.path + ".tmp";
                File.WriteAllText(temp, json);
                File.Move(temp, this.path, true);
            }
        }

        private void Load()
        {
            if (!File.Exists(this.path))
            {
                return;
            }

            JsonObject root;
            try
            {
                root = JsonNode.Parse(File.ReadAllText(this.path)) as JsonObject;
            }
            catch (JsonException)
            {
                // A damaged settings file starts empty, as if the app's settings were reset.
                return;
            }

            if (root != null)
            {
                ReadContainer(root, this.Root);
            }
        }

        private static void ReadContainer(JsonObject node, ApplicationDataContainer container)
        {
            var values = node["values"] as JsonObject;
            if (values != null)
            {
                foreach (var pair in values)
                {
                    container.Values.Load(pair.Key, ReadValue(pair.Value as JsonObject));
                }
            }

            var children = node["containers"] as JsonObject;
            if (children != null)
            {
                foreach (var pair in children)
                {
                    ReadContainer((JsonObject)pair.Value, container.LoadContainer(pair.Key));
                }
            }
        }

        private static JsonObject WriteContainer(ApplicationDataContainer container)
        {
            var values = new JsonObject();
            foreach (var pair in container.Values)
            {
                values[pair.Key] = WriteValue(pair.Value);
            }

            var children = new JsonObject();
            foreach (var pair in container.ChildContainers)
            {
                children[pair.Key] = WriteContainer(pair.Value);
            }

            return new JsonObject { ["values"] = values, ["containers"] = children };
        }

        private static JsonObject WriteValue(object value)
        {
            if (value == null)
            {
                return new JsonObject { ["type"] = "Null" };
            }

            var composite = value as ApplicationDataCompositeValue;
            if (composite != null)
            {
                var items = new JsonObject();
                foreach (var pair in composite)
                {
                    items[pair.Key] = WriteValue(pair.Value);
                }

                return new JsonObject { ["type"] = "Composite", ["value"] = items };
            }

            var array = value as Array;
            if (array != null)
            {
                var items = new JsonArray();
                foreach (var item in array)
                {
                    items.Add(WriteValue(item));
                }

                return new JsonObject { ["type"] = TypeName(value), ["value"] = items };
            }

            return new JsonObject { ["type"] = TypeName(value), ["value"] = ToText(value) };
        }

        private static object ReadValue(JsonObject node)
        {
            string type = (string)node["type"];
            switch (type)
            {
                case "Null":
                    return null;
                case "Composite":
                    var composite = new ApplicationDataCompositeValue();
                    foreach (var pair in (JsonObject)node["value"])
                    {
                        composite.Load(pair.Key, ReadValue((JsonObject)pair.Value));
                    }

                    return composite;
            }

            if (type.EndsWith("[]", StringComparison.Ordinal))
            {
                var itemType = ScalarType(type.Substring(0, type.Length - 2));
                var items = (JsonArray)node["value"];
                var array = Array.CreateInstance(itemType, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(ReadValue((JsonObject)items[i]), i);
                }

                return array;
            }

            return FromText(ScalarType(type), (string)node["value"]);
        }

        private static readonly Type[] Scalars =
        {
            typeof(bool), typeof(byte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long),
            typeof(ulong), typeof(float), typeof(double), typeof(char), typeof(string), typeof(Guid),
            typeof(DateTimeOffset), typeof(TimeSpan),
        };

        private static string TypeName(object value)
        {
            var type = value.GetType();
            var itemType = type.IsArray ? type.GetElementType() : type;
            if (Array.IndexOf(Scalars, itemType) < 0)
            {
                return null;
            }

            return type.IsArray ? itemType.Name + "[]" : itemType.Name;
        }

        private static Type ScalarType(string name)
        {
            foreach (var type in Scalars)
            {
                if (type.Name == name)
                {
                    return type;
                }
            }

            throw new InvalidDataException("Unknown setting type " + name);
        }

        private static string ToText(object value)
        {
            if (value is DateTimeOffset)
            {
                return ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
            }

            if (value is float)
            {
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            }

            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(Type type, string text)
        {
            if (type == typeof(string))
            {
                return text;
            }

            if (type == typeof(Guid))
            {
                return Guid.Parse(text);
            }

            if (type == typeof(DateTimeOffset))
            {
                return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }

            if (type == typeof(TimeSpan))
            {
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }

            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
