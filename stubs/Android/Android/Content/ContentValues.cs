// Stand-in for android.content.ContentValues.
using System.Collections.Generic;

namespace Android.Content
{
    public sealed class ContentValues : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void Put(string key, string value) { _values[key] = value; }
        public void Put(string key, int value) { _values[key] = value; }
        public void Put(string key, long value) { _values[key] = value; }
        public void Put(string key, bool value) { _values[key] = value; }

        public string GetAsString(string key)
        {
            return _values.TryGetValue(key, out var value) ? value?.ToString() : null;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public int Size()
        {
            return _values.Count;
        }
    }
}
