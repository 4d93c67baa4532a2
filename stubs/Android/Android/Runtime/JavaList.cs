// Stand-in for Xamarin.Android's Android.Runtime.JavaList<T> (a list that is a Java object).
using System.Collections.Generic;

namespace Android.Runtime
{
    public class JavaList<T> : Java.Lang.Object, IList<T>
    {
        private readonly List<T> _items = new List<T>();

        public JavaList()
        {
        }

        public JavaList(IEnumerable<T> items)
        {
            _items.AddRange(items);
        }

        public T this[int index] { get { return _items[index]; } set { _items[index] = value; } }
        public int Count { get { return _items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public void Add(T item) { _items.Add(item); }
        public void Clear() { _items.Clear(); }
        public bool Contains(T item) { return _items.Contains(item); }
        public void CopyTo(T[] array, int arrayIndex) { _items.CopyTo(array, arrayIndex); }
        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        public int IndexOf(T item) { return _items.IndexOf(item); }
        public void Insert(int index, T item) { _items.Insert(index, item); }
        public bool Remove(T item) { return _items.Remove(item); }
        public void RemoveAt(int index) { _items.RemoveAt(index); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
