// Stand-in for Windows.UI.Xaml.Controls.Primitives.Selector (Windows Runtime) (SelectedIndex and SelectedItem kept in step; SelectionChanged: the shared
// StandIn.Xaml.Core.SelectionHost).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using StandIn.Xaml.Core;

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

        private SelectionHost _selection;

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

        private SelectionHost Selection => _selection ??= new SelectionHost(this, Items, SelectedIndexProperty, SelectedItemProperty, SelectedValueProperty,
            SelectedValuePathProperty, ReportSelection);

        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            Selection.ItemsChanged();
        }

        internal virtual void OnSelectionApplied(object oldItem, object newItem)
        {
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Selector)d).Selection.IndexChanged(e.OldValue, e.NewValue);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Selector)d).Selection.ItemChanged(e.OldValue, e.NewValue);
        }

        /// <summary>Selects an item by index (what a user's pick does).</summary>
        internal void Select(int index, object previous = null) => Selection.Select(index, previous);

        private void ReportSelection(object oldItem, object newItem)
        {
            OnSelectionApplied(oldItem, newItem);
            var removed = new List<object>();
            if (oldItem != null) removed.Add(oldItem);
            var added = new List<object>();
            if (newItem != null) added.Add(newItem);
            OnSelectionChanged(new SelectionChangedEventArgs(removed, added) { OriginalSource = this });
        }
    }
}
