// Stand-in for android.os.Bundle: a typed key/value map.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null) PutAll(other);
        }

        public ICollection<string> KeySet()
        {
            return _values.Keys;
        }

        public bool IsEmpty
        {
            get { return _values.Count == 0; }
        }

        public int Size()
        {
            return _values.Count;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            _values.Remove(key);
        }

        public void Clear()
        {
            _values.Clear();
        }

        public void PutAll(Bundle other)
        {
            foreach (var pair in other._values) _values[pair.Key] = pair.Value;
        }

        public object Get(string key)
        {
            _values.TryGetValue(key, out var value);
            return value;
        }

        public void PutString(string key, string value) { _values[key] = value; }
        public void PutInt(string key, int value) { _values[key] = value; }
        public void PutLong(string key, long value) { _values[key] = value; }
        public void PutBoolean(string key, bool value) { _values[key] = value; }
        public void PutDouble(string key, double value) { _values[key] = value; }
        public void PutFloat(string key, float value) { _values[key] = value; }
        public void PutBundle(string key, Bundle value) { _values[key] = value; }
        public void PutParcelable(string key, IParcelable value) { _values[key] = value; }
        public void PutStringArray(string key, string[] value) { _values[key] = value; }
        public void PutStringArrayList(string key, IList<string> value) { _values[key] = value; }
        public void PutIntArray(string key, int[] value) { _values[key] = value; }
        public void PutSerializable(string key, Java.IO.ISerializable value) { _values[key] = value; }

        public string GetString(string key) { return Get(key) as string; }
        public string GetString(string key, string defaultValue) { return Get(key) as string ?? defaultValue; }
        public int GetInt(string key) { return GetInt(key, 0); }
        public int GetInt(string key, int defaultValue) { return Get(key) is int i ? i : defaultValue; }
        public long GetLong(string key) { return GetLong(key, 0); }
        public long GetLong(string key, long defaultValue) { var v = Get(key); return v is long l ? l : v is int i ? i : defaultValue; }
        public bool GetBoolean(string key) { return GetBoolean(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return Get(key) is bool b ? b : defaultValue; }
        public double GetDouble(string key) { return Get(key) is double d ? d : 0; }
        public float GetFloat(string key) { return Get(key) is float f ? f : 0; }
        public Bundle GetBundle(string key) { return Get(key) as Bundle; }
        public string[] GetStringArray(string key) { return Get(key) as string[]; }
        public IList<string> GetStringArrayList(string key) { return Get(key) as IList<string>; }
        public int[] GetIntArray(string key) { return Get(key) as int[]; }
        public Java.IO.ISerializable GetSerializable(string key) { return Get(key) as Java.IO.ISerializable; }

        public Java.Lang.Object GetParcelable(string key)
        {
            return Get(key) as Java.Lang.Object;
        }

        public T GetParcelable<T>(string key) where T : class
        {
            return Get(key) as T;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteValue(this);
        }

        public override string ToString()
        {
            return "Bundle[" + string.Join(", ", System.Linq.Enumerable.Select(_values, p => p.Key + "=" + p.Value)) + "]";
        }
    }
}
