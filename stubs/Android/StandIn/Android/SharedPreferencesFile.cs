// Stand-in support: one shared-preferences file (XML in the app's data folder, as Android keeps them), loaded once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;

namespace StandIn.Android
{
    public sealed class SharedPreferencesFile : Java.Lang.Object, ISharedPreferences
    {
        private readonly string _path;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> _listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        public SharedPreferencesFile(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (var element in XDocument.Load(path).Root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    if (name == null) continue;
                    var value = (string)element.Attribute("value");
                    switch (element.Name.LocalName)
                    {
                        case "string": _values[name] = element.Value; break;
                        case "int": _values[name] = int.Parse(value, CultureInfo.InvariantCulture); break;
                        case "long": _values[name] = long.Parse(value, CultureInfo.InvariantCulture); break;
                        case "float": _values[name] = float.Parse(value, CultureInfo.InvariantCulture); break;
                        case "boolean": _values[name] = value == "true"; break;
                        case "set": _values[name] = element.Elements("string").Select(e => e.Value).ToList(); break;
                    }
                }
            }
        }

        public IDictionary<string, object> All
        {
            get
            {
                lock (_values)
                {
                    return new Dictionary<string, object>(_values);
                }
            }
        }

        public bool Contains(string key)
        {
            lock (_values)
            {
                return _values.ContainsKey(key);
            }
        }

        private object Get(string key)
        {
            lock (_values)
            {
                _values.TryGetValue(key, out var value);
                return value;
            }
        }

        public string GetString(string key, string defValue)
        {
            var value = Get(key);
            if (value == null) return defValue;
            if (value is string s) return s;
            throw new Java.Lang.ClassCastException(value.GetType().Name + " cannot be cast to String");
        }

        public int GetInt(string key, int defValue)
        {
            var value = Get(key);
            if (value == null) return defValue;
            if (value is int i) return i;
            throw new Java.Lang.ClassCastException(value.GetType().Name + " cannot be cast to Integer");
        }

        public long GetLong(string key, long defValue)
        {
            var value = Get(key);
            if (value == null) return defValue;
            if (value is long l) return l;
            throw new Java.Lang.ClassCastException(value.GetType().Name + " cannot be cast to Long");
        }

        public float GetFloat(string key, float defValue)
        {
            var value = Get(key);
            if (value == null) return defValue;
            if (value is float f) return f;
            throw new Java.Lang.ClassCastException(value.GetType().Name + " cannot be cast to Float");
        }

        public bool GetBoolean(string key, bool defValue)
        {
            var value = Get(key);
            if (value == null) return defValue;
            if (value is bool b) return b;
            throw new Java.Lang.ClassCastException(value.GetType().Name + " cannot be cast to Boolean");
        }

        public ICollection<string> GetStringSet(string key, ICollection<string> defValues)
        {
            return Get(key) is List<string> set ? new List<string>(set) : defValues;
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
        {
            lock (_listeners)
            {
                _listeners.Add(listener);
            }
        }

        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
        {
            lock (_listeners)
            {
                _listeners.Remove(listener);
            }
        }

        private void Apply(Dictionary<string, object> changes, bool clear)
        {
            List<string> changed;
            lock (_values)
            {
                if (clear) _values.Clear();
                foreach (var change in changes)
                {
                    if (change.Value == null) _values.Remove(change.Key);
                    else _values[change.Key] = change.Value;
                }
                changed = changes.Keys.ToList();
                Save();
            }
            ISharedPreferencesOnSharedPreferenceChangeListener[] listeners;
            lock (_listeners)
            {
                listeners = _listeners.ToArray();
            }
            foreach (var key in changed)
            {
                foreach (var listener in listeners)
                {
                    AndroidHost.RunOnUiThread(() => listener.OnSharedPreferenceChanged(this, key));
                }
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            var root = new XElement("map");
            foreach (var pair in _values.OrderBy(p => p.Key, StringComparer.Ordinal))
            {
                switch (pair.Value)
                {
                    case string s: root.Add(new XElement("string", new XAttribute("name", pair.Key), s)); break;
                    case int i: root.Add(new XElement("int", new XAttribute("name", pair.Key), new XAttribute("value", i.ToString(CultureInfo.InvariantCulture)))); break;
                    case long l: root.Add(new XElement("long", new XAttribute("name", pair.Key), new XAttribute("value", l.ToString(CultureInfo.InvariantCulture)))); break;
                    case float f: root.Add(new XElement("float", new XAttribute("name", pair.Key), new XAttribute("value", f.ToString("R", CultureInfo.InvariantCulture)))); break;
                    case bool b: root.Add(new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", b ? "true" : "false"))); break;
                    case List<string> set: root.Add(new XElement("set", new XAttribute("name", pair.Key), set.Select(v => new XElement("string", v)))); break;
                }
            }
            var temp = _path + ".tmp";
            new XDocument(new XDeclaration("1.0", "utf-8", "yes"), root).Save(temp);
            File.Move(temp, _path, true);
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferencesFile _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private bool _clear;

            public Editor(SharedPreferencesFile owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutLong(string key, long value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutFloat(string key, float value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) { _changes[key] = values == null ? null : new List<string>(values); return this; }
            public ISharedPreferencesEditor Remove(string key) { _changes[key] = null; return this; }
            public ISharedPreferencesEditor Clear() { _clear = true; return this; }

            public bool Commit()
            {
                _owner.Apply(_changes, _clear);
                return true;
            }

            public void Apply()
            {
                _owner.Apply(_changes, _clear);
            }
        }
    }
}
