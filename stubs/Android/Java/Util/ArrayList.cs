// Stand-in for java.util.ArrayList as bound by Xamarin.Android (a list of Java objects).
using System.Collections;

namespace Java.Util
{
    public class ArrayList : Java.Lang.Object, IList
    {
        private readonly System.Collections.Generic.List<object> _items = new System.Collections.Generic.List<object>();

        public ArrayList()
        {
        }

        public int Size()
        {
            return _items.Count;
        }

        public Java.Lang.Object Get(int index)
        {
            return _items[index] as Java.Lang.Object;
        }

        public bool Add(Java.Lang.Object item)
        {
            _items.Add(item);
            return true;
        }

        public void Add(int index, Java.Lang.Object item)
        {
            _items.Insert(index, item);
        }

        public object this[int index] { get { return _items[index]; } set { _items[index] = value; } }
        public bool IsFixedSize { get { return false; } }
        public bool IsReadOnly { get { return false; } }
        public int Count { get { return _items.Count; } }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        int IList.Add(object value) { _items.Add(value); return _items.Count - 1; }
        public void Clear() { _items.Clear(); }
        public bool Contains(object value) { return _items.Contains(value); }
        public int IndexOf(object value) { return _items.IndexOf(value); }
        public void Insert(int index, object value) { _items.Insert(index, value); }
        public void Remove(object value) { _items.Remove(value); }
        public void RemoveAt(int index) { _items.RemoveAt(index); }
        public void CopyTo(System.Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
