// Stand-in for Windows.UI.Xaml.Controls.ListViewBase (Windows Runtime): clicking an item raises
// ItemClick when IsItemClickEnabled, and selects it by SelectionMode (toggling in Multiple mode). Without a template of
// the app's, it holds the ScrollViewer that Windows' template has (code looks it up among the descendants).
using System.Collections.Generic;

namespace Windows.UI.Xaml.Controls
{
    public class ListViewBase : Primitives.Selector
    {
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(ListViewSelectionMode), typeof(ListViewBase), new PropertyMetadata(ListViewSelectionMode.Single));

        public static readonly DependencyProperty IsItemClickEnabledProperty =
            DependencyProperty.Register("IsItemClickEnabled", typeof(bool), typeof(ListViewBase), null);

        public static readonly DependencyProperty IsSwipeEnabledProperty =
            DependencyProperty.Register("IsSwipeEnabled", typeof(bool), typeof(ListViewBase), new PropertyMetadata(true));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ListViewBase), null);

        public ListViewSelectionMode SelectionMode
        {
            get => (ListViewSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public bool IsItemClickEnabled
        {
            get => (bool)GetValue(IsItemClickEnabledProperty);
            set => SetValue(IsItemClickEnabledProperty, value);
        }

        public bool IsSwipeEnabled
        {
            get => (bool)GetValue(IsSwipeEnabledProperty);
            set => SetValue(IsSwipeEnabledProperty, value);
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        private readonly ScrollViewer _scrollHost = new ScrollViewer();

        public ListViewBase()
        {
            _scrollHost.SetVisualParent(this);
        }

        public IList<object> SelectedItems { get; } = new List<object>();

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                if (TemplateRoot == null) yield return _scrollHost;
            }
        }

        public event ItemClickEventHandler ItemClick;

        public void ScrollIntoView(object item)
        {
        }

        public void SelectAll()
        {
            SelectedItems.Clear();
            foreach (var item in Items) SelectedItems.Add(item);
            MarkContainers();
        }

        /// <summary>What a user's click on item <paramref name="index"/> does.</summary>
        internal void ClickItem(int index)
        {
            var item = Items[index];
            if (IsItemClickEnabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs { ClickedItem = item, OriginalSource = this });
                return;
            }

            SelectItem(index);
        }

        /// <summary>What a user's right-click (or swipe) on item <paramref name="index"/> does: selects it by SelectionMode,
        /// whether or not clicks are item clicks.</summary>
        internal void SelectItem(int index)
        {
            var item = Items[index];
            switch (SelectionMode)
            {
                case ListViewSelectionMode.None:
                    return;
                case ListViewSelectionMode.Multiple:
                case ListViewSelectionMode.Extended:
                    var removed = new List<object>();
                    var added = new List<object>();
                    if (SelectedItems.Remove(item)) removed.Add(item);
                    else
                    {
                        SelectedItems.Add(item);
                        added.Add(item);
                    }

                    MarkContainers();
                    OnSelectionChanged(new SelectionChangedEventArgs(removed, added) { OriginalSource = this });
                    return;
                default:
                    Select(index);
                    return;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new ListViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is Primitives.SelectorItem;

        internal override void OnSelectionApplied(object oldItem, object newItem)
        {
            SelectedItems.Clear();
            if (newItem != null) SelectedItems.Add(newItem);
            MarkContainers();
        }

        private void MarkContainers()
        {
            for (int i = 0; i < Containers.Count; i++)
            {
                if (Containers[i] is Primitives.SelectorItem container) container.IsSelected = i < Items.Count && SelectedItems.Contains(Items[i]);
            }
        }
    }
}
