// Stand-in support: the selection part both hosts' Selector share: SelectedIndex, SelectedItem and SelectedValue kept in step,
// out-of-range indexes refused, the selection following item changes, and the change reported once per pick.
using System;
using System.Collections;

namespace StandIn.Xaml.Core
{
    public sealed class SelectionHost
    {
        private readonly ObjectCore _owner;
        private readonly IList _items;
        private readonly PropertyCore _selectedIndex;
        private readonly PropertyCore _selectedItem;
        private readonly PropertyCore _selectedValue;
        private readonly PropertyCore _selectedValuePath;
        private readonly Action<object, object> _selectionChanged;
        private bool _syncing;

        /// <param name="owner">The selector.</param>
        /// <param name="items">Its Items.</param>
        /// <param name="selectionChanged">Reports a new selection (old item, new item): the selector's own reaction and its event.</param>
        public SelectionHost(ObjectCore owner, IList items, PropertyCore selectedIndex, PropertyCore selectedItem, PropertyCore selectedValue,
            PropertyCore selectedValuePath, Action<object, object> selectionChanged)
        {
            _owner = owner;
            _items = items;
            _selectedIndex = selectedIndex;
            _selectedItem = selectedItem;
            _selectedValue = selectedValue;
            _selectedValuePath = selectedValuePath;
            _selectionChanged = selectionChanged;
        }

        private object SelectedItem => _owner.GetValueCore(_selectedItem);

        /// <summary>Items changed: a selected item that left is unselected, one that moved keeps its index in step.</summary>
        public void ItemsChanged()
        {
            var item = SelectedItem;
            if (item != null && !_items.Contains(item)) Select(-1);
            else if (item != null && _items.IndexOf(item) != (int)_owner.GetValueCore(_selectedIndex)) Select(_items.IndexOf(item));
        }

        /// <summary>SelectedIndex was set: selects that item, or puts the old index back and refuses one out of range.</summary>
        public void IndexChanged(object oldValue, object newValue)
        {
            if (_syncing) return;
            int index = (int)newValue;
            if (index < -1 || index >= _items.Count)
            {
                _syncing = true;
                try { _owner.SetValueCore(_selectedIndex, oldValue); } finally { _syncing = false; }
                throw new ArgumentOutOfRangeException("SelectedIndex");
            }
            Select(index);
        }

        /// <summary>SelectedItem was set: selects it (none when it is not an item).</summary>
        public void ItemChanged(object oldValue, object newValue)
        {
            if (_syncing) return;
            Select(newValue == null ? -1 : _items.IndexOf(newValue), oldValue);
        }

        /// <summary>Selects an item by index (what a user's pick does).</summary>
        public void Select(int index, object previous = null)
        {
            object oldItem = previous ?? (_syncing ? null : SelectedItem);
            object newItem = index >= 0 && index < _items.Count ? _items[index] : null;
            _syncing = true;
            try
            {
                _owner.SetValueCore(_selectedIndex, newItem == null ? -1 : index);
                _owner.SetValueCore(_selectedItem, newItem);
                string valuePath = (string)_owner.GetValueCore(_selectedValuePath);
                _owner.SetValueCore(_selectedValue, newItem != null && !string.IsNullOrEmpty(valuePath)
                    ? newItem.GetType().GetProperty(valuePath)?.GetValue(newItem)
                    : newItem);
            }
            finally
            {
                _syncing = false;
            }
            if (ReferenceEquals(oldItem, newItem) && previous == null) return;
            _selectionChanged(oldItem, newItem);
        }
    }
}
