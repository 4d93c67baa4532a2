// Stand-in for the phone toolkit's Microsoft.Phone.Controls.ListPicker (a selector that keeps an item selected once it has items;
// `pick` chooses as the full-mode list would).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Phone.Controls
{
    public class ListPicker : Selector
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ListPicker), null);

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(ListPicker), null);

        public static readonly DependencyProperty FullModeHeaderProperty =
            DependencyProperty.Register("FullModeHeader", typeof(object), typeof(ListPicker), null);

        public static readonly DependencyProperty FullModeItemTemplateProperty =
            DependencyProperty.Register("FullModeItemTemplate", typeof(DataTemplate), typeof(ListPicker), null);

        public static readonly DependencyProperty ItemCountThresholdProperty =
            DependencyProperty.Register("ItemCountThreshold", typeof(int), typeof(ListPicker), new PropertyMetadata(5));

        public static readonly DependencyProperty ListPickerModeProperty =
            DependencyProperty.Register("ListPickerMode", typeof(ListPickerMode), typeof(ListPicker), null);

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(ListPicker), null);

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        public object FullModeHeader
        {
            get => GetValue(FullModeHeaderProperty);
            set => SetValue(FullModeHeaderProperty, value);
        }

        public DataTemplate FullModeItemTemplate
        {
            get => (DataTemplate)GetValue(FullModeItemTemplateProperty);
            set => SetValue(FullModeItemTemplateProperty, value);
        }

        public int ItemCountThreshold
        {
            get => (int)GetValue(ItemCountThresholdProperty);
            set => SetValue(ItemCountThresholdProperty, value);
        }

        public ListPickerMode ListPickerMode
        {
            get => (ListPickerMode)GetValue(ListPickerModeProperty);
            private set => SetValue(ListPickerModeProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public IList SelectedItems { get; set; } = new List<object>();

        public Func<IList, string> SummaryForSelectedItemsDelegate { get; set; }

        public Uri PickerPageUri { get; set; }

        public bool Open()
        {
            ListPickerMode = Items.Count > ItemCountThreshold ? ListPickerMode.Full : ListPickerMode.Expanded;
            return true;
        }

        protected override DependencyObject GetContainerForItemOverride() => new ListPickerItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is ListPickerItem;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (SelectedIndex < 0 && Items.Count > 0) Select(0);
        }

        internal override void OnSelectionApplied(object oldItem, object newItem)
        {
            base.OnSelectionApplied(oldItem, newItem);
            ListPickerMode = ListPickerMode.Normal;
            SelectedItems.Clear();
            if (newItem != null) SelectedItems.Add(newItem);
            for (int i = 0; i < Containers.Count; i++)
            {
                if (Containers[i] is ListPickerItem container) container.IsSelected = i < Items.Count && Equals(Items[i], newItem);
            }
        }
    }
}
