// Stand-in for Silverlight's System.Windows.Controls.ListBox.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class ListBox : Primitives.Selector
    {
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(ListBox), null);

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public IList SelectedItems { get; } = new List<object>();

        public void ScrollIntoView(object item)
        {
        }

        public void SelectAll()
        {
            SelectedItems.Clear();
            foreach (var item in Items) SelectedItems.Add(item);
        }

        protected override DependencyObject GetContainerForItemOverride() => new ListBoxItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is ListBoxItem;

        internal override void OnSelectionApplied(object oldItem, object newItem)
        {
            SelectedItems.Clear();
            if (newItem != null) SelectedItems.Add(newItem);
            for (int i = 0; i < Containers.Count; i++)
            {
                if (Containers[i] is ListBoxItem container) container.IsSelected = i < Items.Count && Equals(Items[i], newItem);
            }
        }
    }
}
