// Stand-in for Windows Phone's Microsoft.Phone.Controls.Panorama (a selector of panorama items; DefaultItem picks the start).
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Microsoft.Phone.Controls
{
    public class Panorama : Selector
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Panorama), null);

        public static readonly DependencyProperty TitleTemplateProperty =
            DependencyProperty.Register("TitleTemplate", typeof(DataTemplate), typeof(Panorama), null);

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(Panorama), null);

        public static readonly DependencyProperty DefaultItemProperty =
            DependencyProperty.Register("DefaultItem", typeof(object), typeof(Panorama), new PropertyMetadata(null, OnDefaultItemChanged));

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

        public object DefaultItem
        {
            get => GetValue(DefaultItemProperty);
            set => SetValue(DefaultItemProperty, value);
        }

        public Brush Background { get; set; }

        /// <summary>The title text (for `show`).</summary>
        public object Header => Title;

        protected override DependencyObject GetContainerForItemOverride() => new PanoramaItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is PanoramaItem;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (SelectedIndex < 0 && Items.Count > 0) Select(0);
        }

        private static void OnDefaultItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panorama = (Panorama)d;
            int index = panorama.Items.IndexOf(e.NewValue);
            if (index >= 0) panorama.Select(index);
        }
    }
}
