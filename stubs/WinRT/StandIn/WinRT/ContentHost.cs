// Stand-in support: shows a content object in an element (the element itself, or a copy of the content template with the
// content as DataContext), for ContentControl and ContentPresenter.
using System;
using Windows.UI.Xaml;

namespace StandIn.WinRT
{
    internal sealed class ContentHost
    {
        private readonly FrameworkElement _owner;

        public ContentHost(FrameworkElement owner)
        {
            _owner = owner;
        }

        /// <summary>The element shown for the content (null when none).</summary>
        public UIElement Visual { get; private set; }

        public void Update(object content, DataTemplate template)
        {
            var old = Visual;
            UIElement next = null;
            if (content is UIElement element)
            {
                next = element;
            }
            else if (template != null)
            {
                next = old != null && ReferenceEquals(TemplateOf(old), template)
                    ? old
                    : template.LoadContent() as UIElement;
                if (next is FrameworkElement fe)
                {
                    Templates.Remember(fe, template);
                    fe.DataContext = content;
                }
            }
            if (!ReferenceEquals(old, next))
            {
                if (old != null && ReferenceEquals(old.VisualParent, _owner)) old.SetVisualParent(null);
                Visual = next;
                next?.SetVisualParent(_owner);
            }
        }

        private static DataTemplate TemplateOf(UIElement element) => element is FrameworkElement fe ? Templates.Of(fe) : null;

        private static class Templates
        {
            private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<FrameworkElement, DataTemplate> Table =
                new System.Runtime.CompilerServices.ConditionalWeakTable<FrameworkElement, DataTemplate>();

            public static void Remember(FrameworkElement element, DataTemplate template)
            {
                Table.AddOrUpdate(element, template);
            }

            public static DataTemplate Of(FrameworkElement element) => Table.TryGetValue(element, out var t) ? t : null;
        }
    }
}
