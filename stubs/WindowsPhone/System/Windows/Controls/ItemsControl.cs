// Stand-in for Silverlight's System.Windows.Controls.ItemsControl: Items / ItemsSource (following collection changes), one container
// per item built from ItemTemplate with the item as DataContext (the shared StandIn.Xaml.Core.ItemsHost).
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Markup;
using StandIn.Xaml.Core;

namespace System.Windows.Controls
{
    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ItemsControl), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ItemsControl), new PropertyMetadata(null, (d, e) => ((ItemsControl)d).Regenerate()));

        public static readonly DependencyProperty ItemsPanelProperty =
            DependencyProperty.Register("ItemsPanel", typeof(ItemsPanelTemplate), typeof(ItemsControl), null);

        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(ItemsControl), new PropertyMetadata(null, (d, e) => ((ItemsControl)d).Regenerate()));

        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register("ItemContainerStyle", typeof(Style), typeof(ItemsControl), null);

        private readonly ItemsHost<UIElement> _host;

        public ItemsControl()
        {
            Items = new ItemCollection();
            Items.CollectionChanged += OnItemsCollectionChanged;
            _host = new ItemsHost<UIElement>(this, Items, IsItemItsOwnContainerOverride, GetContainerForItemOverride, PrepareContainerForItemOverride);
            ItemContainerGenerator = new ItemContainerGenerator(this);
        }

        public ItemCollection Items { get; }

        public ItemContainerGenerator ItemContainerGenerator { get; }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public ItemsPanelTemplate ItemsPanel
        {
            get => (ItemsPanelTemplate)GetValue(ItemsPanelProperty);
            set => SetValue(ItemsPanelProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public Style ItemContainerStyle
        {
            get => (Style)GetValue(ItemContainerStyleProperty);
            set => SetValue(ItemContainerStyleProperty, value);
        }

        internal List<UIElement> Containers => _host.Containers;

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                foreach (var child in base.VisualChildren) yield return child;
                foreach (var container in _host.Containers.ToArray()) yield return container;
            }
        }

        public static ItemsControl GetItemsOwner(DependencyObject element)
        {
            for (var e = element as UIElement; e != null; e = e.VisualParent)
            {
                if (e.VisualParent is ItemsControl owner) return owner;
            }
            return null;
        }

        public static ItemsControl ItemsControlFromItemContainer(DependencyObject container)
        {
            return (container as UIElement)?.VisualParent as ItemsControl;
        }

        protected virtual DependencyObject GetContainerForItemOverride() => new ContentPresenter();

        protected virtual bool IsItemItsOwnContainerOverride(object item) => item is UIElement;

        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var template = ItemTemplate;
            if (template == null && !string.IsNullOrEmpty(DisplayMemberPath)) template = DisplayMemberTemplate(DisplayMemberPath);
            if (element is ContentPresenter presenter)
            {
                presenter.DataContext = item;
                presenter.ContentTemplate = template;
                presenter.Content = item;
            }
            else if (element is ContentControl control && !ReferenceEquals(element, item))
            {
                if (ItemContainerStyle != null && control.ReadLocalValue(StyleProperty) == DependencyProperty.UnsetValue) control.Style = ItemContainerStyle;
                control.DataContext = item;
                control.ContentTemplate = template;
                control.Content = item;
            }
        }

        protected virtual void ClearContainerForItemOverride(DependencyObject element, object item)
        {
        }

        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
        }

        private static DataTemplate DisplayMemberTemplate(string path)
        {
            var template = new DataTemplate();
            template.Factory = () =>
            {
                var text = new TextBlock();
                text.SetBinding(TextBlock.TextProperty, new Data.Binding(path));
                return text;
            };
            return template;
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ItemsControl)d)._host.SetSource((IEnumerable)e.NewValue);
        }

        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Regenerate();
            OnItemsChanged(e);
        }

        internal void Regenerate()
        {
            _host.Regenerate();
            OnContainersRegenerated();
        }

        internal virtual void OnContainersRegenerated()
        {
        }
    }
}
