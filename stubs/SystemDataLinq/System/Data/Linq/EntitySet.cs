// Stand-in for System.Data.Linq.EntitySet<TEntity> (LINQ to SQL on Windows Phone): the "many" side of an association.
// Filled on first use from the owning context (deferred loading) or by Assign/Add for new entities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn.DataLinq;

namespace System.Data.Linq
{
    public sealed class EntitySet<TEntity> : IList<TEntity>, IList, IDeferredEntitySet
        where TEntity : class
    {
        private readonly List<TEntity> _items = new List<TEntity>();
        private readonly Action<TEntity> _onAdd;
        private readonly Action<TEntity> _onRemove;
        private Func<IEnumerable<TEntity>> _source;

        public EntitySet()
        {
        }

        public EntitySet(Action<TEntity> onAdd, Action<TEntity> onRemove)
        {
            _onAdd = onAdd;
            _onRemove = onRemove;
        }

        public bool HasLoadedOrAssignedValues
        {
            get { return _source == null; }
        }

        void IDeferredEntitySet.SetDeferredSource(Func<IEnumerable> source)
        {
            _items.Clear();
            _source = () => source().Cast<TEntity>();
        }

        IEnumerable IDeferredEntitySet.LoadedItems
        {
            get { return _source == null ? _items : (IEnumerable)new TEntity[0]; }
        }

        private List<TEntity> Items
        {
            get
            {
                if (_source != null)
                {
                    var source = _source;
                    _source = null;
                    _items.AddRange(source());
                }

                return _items;
            }
        }

        public void Load()
        {
            var unused = Items;
        }

        public void Assign(IEnumerable<TEntity> entitySource)
        {
            var copy = entitySource == null ? new List<TEntity>() : new List<TEntity>(entitySource);
            Clear();
            foreach (var item in copy)
            {
                Add(item);
            }
        }

        public void SetSource(IEnumerable<TEntity> entitySource)
        {
            _items.Clear();
            _source = () => entitySource;
        }

        public TEntity this[int index]
        {
            get { return Items[index]; }
            set { Items[index] = value; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (TEntity)value; }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        public void Add(TEntity entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (!Items.Contains(entity))
            {
                Items.Add(entity);
                if (_onAdd != null)
                {
                    _onAdd(entity);
                }
            }
        }

        public void AddRange(IEnumerable<TEntity> collection)
        {
            foreach (var item in collection)
            {
                Add(item);
            }
        }

        public bool Remove(TEntity entity)
        {
            if (Items.Remove(entity))
            {
                if (_onRemove != null)
                {
                    _onRemove(entity);
                }

                return true;
            }

            return false;
        }

        public void Clear()
        {
            foreach (var item in new List<TEntity>(Items))
            {
                Remove(item);
            }
        }

        public bool Contains(TEntity entity)
        {
            return Items.Contains(entity);
        }

        public void CopyTo(TEntity[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public int IndexOf(TEntity entity)
        {
            return Items.IndexOf(entity);
        }

        public void Insert(int index, TEntity entity)
        {
            Items.Insert(index, entity);
            if (_onAdd != null)
            {
                _onAdd(entity);
            }
        }

        public void RemoveAt(int index)
        {
            Remove(Items[index]);
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        int IList.Add(object value)
        {
            Add((TEntity)value);
            return IndexOf((TEntity)value);
        }

        bool IList.Contains(object value)
        {
            return Contains(value as TEntity);
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(value as TEntity);
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (TEntity)value);
        }

        void IList.Remove(object value)
        {
            Remove(value as TEntity);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)Items).CopyTo(array, index);
        }
    }
}
