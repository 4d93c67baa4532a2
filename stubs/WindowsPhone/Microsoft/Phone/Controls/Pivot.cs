// Stand-in for Windows Phone's Microsoft.Phone.Controls.Pivot (a selector of pivot items; the first is selected once there are
// items; Loading/LoadedPivotItem raised on selection; as on the phone, SelectionChanged for the selection it starts with is
// raised when the pivot loads, after its page's InitializeComponent and OnNavigatedTo).
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Phone.Controls
{
    public class Pivot : Selector
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Pivot), null);

        public static readonly DependencyProperty TitleTemplateProperty =
            DependencyProperty.Register("TitleTemplate", typeof(DataTemplate), typeof(Pivot), null);

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(Pivot), null);

        public object Title
        {
            get => GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public DataTemplate TitleTemplate
        {
            get => (DataTemplate)GetValue(TitleTemplateProperty);
            set => SetValue(TitleTemplateProperty, value);
        }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        private bool _loadedOnce;
        private SelectionChangedEventArgs _heldSelection;

        public Pivot()
        {
            Loaded += OnFirstLoaded;
        }

        public bool IsLocked { get; set; }

        public event EventHandler<PivotItemEventArgs> LoadingPivotItem;

        public event EventHandler<PivotItemEventArgs> LoadedPivotItem;

        public event EventHandler<PivotItemEventArgs> UnloadingPivotItem;

        public event EventHandler<PivotItemEventArgs> UnloadedPivotItem;

        /// <summary>The header text (for `show`).</summary>
        public object Header => Title;

        protected override DependencyObject GetContainerForItemOverride() => new PivotItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is PivotItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is PivotItem pivotItem && !ReferenceEquals(pivotItem, item) && HeaderTemplate == null) pivotItem.Header = item;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (SelectedIndex < 0 && Items.Count > 0) Select(0);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (!_loadedOnce)
            {
                _heldSelection = e;
                return;
            }

            base.OnSelectionChanged(e);
        }

        private void OnFirstLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnFirstLoaded;
            _loadedOnce = true;
            var held = _heldSelection;
            _heldSelection = null;
            if (held != null) base.OnSelectionChanged(held);
        }

        protected virtual void OnLoadingPivotItem(PivotItem item) => LoadingPivotItem?.Invoke(this, new PivotItemEventArgs(item));

        protected virtual void OnLoadedPivotItem(PivotItem item) => LoadedPivotItem?.Invoke(this, new PivotItemEventArgs(item));

        protected virtual void OnUnloadingPivotItem(PivotItemEventArgs e) => UnloadingPivotItem?.Invoke(this, e);

        protected virtual void OnUnloadedPivotItem(PivotItemEventArgs e) => UnloadedPivotItem?.Invoke(this, e);

        internal override void OnSelectionApplied(object oldItem, object newItem)
        {
            base.OnSelectionApplied(oldItem, newItem);
            var old = ContainerFor(oldItem);
            if (old != null)
            {
                OnUnloadingPivotItem(new PivotItemEventArgs(old));
                OnUnloadedPivotItem(new PivotItemEventArgs(old));
            }
            var item = ContainerFor(newItem);
            if (item != null)
            {
                OnLoadingPivotItem(item);
                OnLoadedPivotItem(item);
            }
        }

        private PivotItem ContainerFor(object item)
        {
            if (item == null) return null;
            return item as PivotItem ?? ItemContainerGenerator.ContainerFromItem(item) as PivotItem;
        }
    }
}
