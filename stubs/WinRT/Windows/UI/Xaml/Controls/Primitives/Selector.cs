// Stand-in for Windows.UI.Xaml.Controls.Primitives.Selector (Windows Runtime) (SelectedIndex and SelectedItem kept in step; SelectionChanged).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Windows.UI.Xaml.Controls.Primitives
{
    public abstract class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Selector), new PropertyMetadata(-1, OnSelectedIndexChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector), new PropertyMetadata(null, OnSelectedItemChanged));

        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(Selector), null);

        public static readonly DependencyProperty SelectedValuePathProperty =
            DependencyProperty.Register("SelectedValuePath", typeof(string), typeof(Selector), null);

        private bool _syncing;

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public object SelectedValue
        {
            get => GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        public string SelectedValuePath
        {
            get => (string)GetValue(SelectedValuePathProperty);
            set => SetValue(SelectedValuePathProperty, value);
        }

        public event SelectionChangedEventHandler SelectionChanged;

        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            var item = SelectedItem;
            if (item != null && !Items.Contains(item)) Select(-1);
            else if (item != null && Items.IndexOf(item) != SelectedIndex) Select(Items.IndexOf(item));
        }

        internal virtual void OnSelectionApplied(object oldItem, object newItem)
        {
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selector = (Selector)d;
            if (selector._syncing) return;
            int index = (int)e.NewValue;
            if (index < -1 || index >= selector.Items.Count)
            {
                selector._syncing = true;
                try { selector.SetValue(SelectedIndexProperty, e.OldValue); } finally { selector._syncing = false; }
                throw new ArgumentOutOfRangeException("SelectedIndex");
            }
            selector.Select(index);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selector = (Selector)d;
            if (selector._syncing) return;
            selector.Select(e.NewValue == null ? -1 : selector.Items.IndexOf(e.NewValue), e.OldValue);
        }

        /// <summary>Selects an item by index (what a user's pick does).</summary>
        internal void Select(int index, object previous = null)
        {
            object oldItem = previous ?? (_syncing ? null : SelectedItem);
            object newItem = index >= 0 && index < Items.Count ? Items[index] : null;
            _syncing = true;
            try
            {
                SetValue(SelectedIndexProperty, newItem == null ? -1 : index);
                SetValue(SelectedItemProperty, newItem);
                SetValue(SelectedValueProperty, newItem != null && !string.IsNullOrEmpty(SelectedValuePath)
                    ? newItem.GetType().GetProperty(SelectedValuePath)?.GetValue(newItem)
                    : newItem);
            }
            finally
            {
                _syncing = false;
            }
            if (ReferenceEquals(oldItem, newItem) && previous == null) return;
            OnSelectionApplied(oldItem, newItem);
            var removed = new List<object>();
            if (oldItem != null) removed.Add(oldItem);
            var added = new List<object>();
            if (newItem != null) added.Add(newItem);
            OnSelectionChanged(new SelectionChangedEventArgs(removed, added) { OriginalSource = this });
        }
    }
}
