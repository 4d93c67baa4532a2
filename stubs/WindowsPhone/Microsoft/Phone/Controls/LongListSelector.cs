// Stand-in for Windows Phone 8's Microsoft.Phone.Controls.LongListSelector: one container per item (and group header when grouped)
// built from the templates with the item as DataContext; ItemRealized raised for each; SelectedItem/SelectionChanged; its
// template holds a ViewportControl named "ViewportControl".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Phone.Controls
{
    public class LongListSelector : Control, StandIn.WindowsPhone.IListLike
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IList), typeof(LongListSelector), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(LongListSelector), new PropertyMetadata(null, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty GroupHeaderTemplateProperty =
            DependencyProperty.Register("GroupHeaderTemplate", typeof(DataTemplate), typeof(LongListSelector), new PropertyMetadata(null, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty GroupFooterTemplateProperty =
            DependencyProperty.Register("GroupFooterTemplate", typeof(DataTemplate), typeof(LongListSelector), null);

        public static readonly DependencyProperty ListHeaderProperty =
            DependencyProperty.Register("ListHeader", typeof(object), typeof(LongListSelector), new PropertyMetadata(null, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty ListHeaderTemplateProperty =
            DependencyProperty.Register("ListHeaderTemplate", typeof(DataTemplate), typeof(LongListSelector), new PropertyMetadata(null, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty ListFooterProperty =
            DependencyProperty.Register("ListFooter", typeof(object), typeof(LongListSelector), new PropertyMetadata(null, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty ListFooterTemplateProperty =
            DependencyProperty.Register("ListFooterTemplate", typeof(DataTemplate), typeof(LongListSelector), new PropertyMetadata(null, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty IsGroupingEnabledProperty =
            DependencyProperty.Register("IsGroupingEnabled", typeof(bool), typeof(LongListSelector), new PropertyMetadata(false, (d, e) => ((LongListSelector)d).Regenerate()));

        public static readonly DependencyProperty HideEmptyGroupsProperty =
            DependencyProperty.Register("HideEmptyGroups", typeof(bool), typeof(LongListSelector), null);

        public static readonly DependencyProperty LayoutModeProperty =
            DependencyProperty.Register("LayoutMode", typeof(LongListSelectorLayoutMode), typeof(LongListSelector), null);

        public static readonly DependencyProperty GridCellSizeProperty =
            DependencyProperty.Register("GridCellSize", typeof(Size), typeof(LongListSelector), null);

        public static readonly DependencyProperty JumpListStyleProperty =
            DependencyProperty.Register("JumpListStyle", typeof(Style), typeof(LongListSelector), null);

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(LongListSelector), new PropertyMetadata(null, OnSelectedItemChanged));

        private readonly List<UIElement> _containers = new List<UIElement>();
        private readonly List<UIElement> _itemContainers = new List<UIElement>();
        private readonly List<object> _flatItems = new List<object>();
        private readonly List<INotifyCollectionChanged> _observed = new List<INotifyCollectionChanged>();

        public LongListSelector()
        {
            Template = new ControlTemplate
            {
                Factory = () =>
                {
                    var viewport = new ViewportControl { Name = "ViewportControl" };
                    var root = new Grid();
                    root.Children.Add(viewport);
                    root.NameTable = new Dictionary<string, object> { ["ViewportControl"] = viewport };
                    return root;
                },
            };
        }

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate GroupHeaderTemplate
        {
            get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
            set => SetValue(GroupHeaderTemplateProperty, value);
        }

        public DataTemplate GroupFooterTemplate
        {
            get => (DataTemplate)GetValue(GroupFooterTemplateProperty);
            set => SetValue(GroupFooterTemplateProperty, value);
        }

        public object ListHeader
        {
            get => GetValue(ListHeaderProperty);
            set => SetValue(ListHeaderProperty, value);
        }

        public DataTemplate ListHeaderTemplate
        {
            get => (DataTemplate)GetValue(ListHeaderTemplateProperty);
            set => SetValue(ListHeaderTemplateProperty, value);
        }

        public object ListFooter
        {
            get => GetValue(ListFooterProperty);
            set => SetValue(ListFooterProperty, value);
        }

        public DataTemplate ListFooterTemplate
        {
            get => (DataTemplate)GetValue(ListFooterTemplateProperty);
            set => SetValue(ListFooterTemplateProperty, value);
        }

        public bool IsGroupingEnabled
        {
            get => (bool)GetValue(IsGroupingEnabledProperty);
            set => SetValue(IsGroupingEnabledProperty, value);
        }

        public bool HideEmptyGroups
        {
            get => (bool)GetValue(HideEmptyGroupsProperty);
            set => SetValue(HideEmptyGroupsProperty, value);
        }

        public LongListSelectorLayoutMode LayoutMode
        {
            get => (LongListSelectorLayoutMode)GetValue(LayoutModeProperty);
            set => SetValue(LayoutModeProperty, value);
        }

        public Size GridCellSize
        {
            get => (Size)GetValue(GridCellSizeProperty);
            set => SetValue(GridCellSizeProperty, value);
        }

        public Style JumpListStyle
        {
            get => (Style)GetValue(JumpListStyleProperty);
            set => SetValue(JumpListStyleProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ManipulationState ManipulationState => ManipulationState.Idle;

        public event SelectionChangedEventHandler SelectionChanged;

        public event EventHandler<ItemRealizationEventArgs> ItemRealized;

        public event EventHandler<ItemRealizationEventArgs> ItemUnrealized;

        public event EventHandler JumpListOpening;

        public event EventHandler JumpListClosed;

        public event EventHandler ManipulationStateChanged;

        public void ScrollTo(object item)
        {
        }

        IList StandIn.WindowsPhone.IListLike.ItemsForHost => _flatItems;

        IReadOnlyList<UIElement> StandIn.WindowsPhone.IListLike.ContainersForHost => _itemContainers;

        int StandIn.WindowsPhone.IListLike.SelectedIndexForHost => SelectedItem == null ? -1 : _flatItems.IndexOf(SelectedItem);

        void StandIn.WindowsPhone.IListLike.PickForHost(int index)
        {
            SelectedItem = index < 0 ? null : _flatItems[index];
        }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                foreach (var container in _containers.ToArray()) yield return container;
            }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((LongListSelector)d).Regenerate();
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var list = (LongListSelector)d;
            var removed = e.OldValue != null ? new List<object> { e.OldValue } : new List<object>();
            var added = e.NewValue != null ? new List<object> { e.NewValue } : new List<object>();
            list.SelectionChanged?.Invoke(list, new SelectionChangedEventArgs(removed, added) { OriginalSource = list });
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(Regenerate));
                return;
            }
            Regenerate();
        }

        private void Regenerate()
        {
            foreach (var observed in _observed) observed.CollectionChanged -= OnCollectionChanged;
            _observed.Clear();
            foreach (var container in _containers)
            {
                if (container.VisualParent == this) container.SetVisualParent(null);
                if (container is ContentPresenter presenter) ItemUnrealized?.Invoke(this, new ItemRealizationEventArgs(presenter, LongListSelectorItemKind.Item));
            }
            _containers.Clear();
            _itemContainers.Clear();
            _flatItems.Clear();
            if (ListHeader != null || ListHeaderTemplate != null) Add(ListHeader, ListHeaderTemplate, LongListSelectorItemKind.ListHeader);
            var source = ItemsSource;
            if (source is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged += OnCollectionChanged;
                _observed.Add(incc);
            }
            if (source != null)
            {
                foreach (var entry in source.Cast<object>().ToList())
                {
                    if (IsGroupingEnabled && entry is IEnumerable group && !(entry is string))
                    {
                        var members = group.Cast<object>().ToList();
                        if (HideEmptyGroups && members.Count == 0) continue;
                        if (entry is INotifyCollectionChanged groupChanges)
                        {
                            groupChanges.CollectionChanged += OnCollectionChanged;
                            _observed.Add(groupChanges);
                        }
                        Add(entry, GroupHeaderTemplate, LongListSelectorItemKind.GroupHeader);
                        foreach (var member in members) AddItem(member);
                    }
                    else
                    {
                        AddItem(entry);
                    }
                }
            }
            if (ListFooter != null || ListFooterTemplate != null) Add(ListFooter, ListFooterTemplate, LongListSelectorItemKind.ListFooter);
            if (SelectedItem != null && !_flatItems.Contains(SelectedItem)) SelectedItem = null;
        }

        private void AddItem(object item)
        {
            var container = Add(item, ItemTemplate, LongListSelectorItemKind.Item);
            _flatItems.Add(item);
            _itemContainers.Add(container);
        }

        private UIElement Add(object content, DataTemplate template, LongListSelectorItemKind kind)
        {
            if (content is UIElement element && template == null)
            {
                _containers.Add(element);
                element.SetVisualParent(this);
                return element;
            }
            var presenter = new ContentPresenter { DataContext = content, ContentTemplate = template, Content = content };
            _containers.Add(presenter);
            presenter.SetVisualParent(this);
            ItemRealized?.Invoke(this, new ItemRealizationEventArgs(presenter, kind));
            return presenter;
        }

        internal void RaiseJumpListOpening() => JumpListOpening?.Invoke(this, EventArgs.Empty);

        internal void RaiseJumpListClosed() => JumpListClosed?.Invoke(this, EventArgs.Empty);

        internal void RaiseManipulationStateChanged() => ManipulationStateChanged?.Invoke(this, EventArgs.Empty);
    }
}
