// Stand-in support: shows a content object in an element (the element itself, or a copy of the content template with the
// content as DataContext), for both hosts' ContentControl and ContentPresenter.
using System.Runtime.CompilerServices;

namespace StandIn.Xaml.Core
{
    public sealed class ContentHost<TElement> where TElement : ObjectCore
    {
        private static readonly ConditionalWeakTable<ObjectCore, object> Templates = new ConditionalWeakTable<ObjectCore, object>();
        private readonly ObjectCore _owner;

        public ContentHost(ObjectCore owner)
        {
            _owner = owner;
        }

        /// <summary>The element shown for the content (null when none).</summary>
        public TElement Visual { get; private set; }

        /// <param name="template">The content template (the host's DataTemplate), or null.</param>
        public void Update(object content, object template)
        {
            var old = Visual;
            TElement next = null;
            if (content is TElement element)
            {
                next = element;
            }
            else if (template is IXamlTemplate dataTemplate)
            {
                next = old != null && ReferenceEquals(TemplateOf(old), template)
                    ? old
                    : dataTemplate.CreateContent() as TElement;
                if (next != null && next.IsFrameworkElement)
                {
                    Templates.AddOrUpdate(next, template);
                    next.SetValueCore(next.DataContextPropertyCore, content);
                }
            }
            if (!ReferenceEquals(old, next))
            {
                if (old != null && ReferenceEquals(old.VisualParentCore, _owner)) old.SetVisualParentCore(null);
                Visual = next;
                next?.SetVisualParentCore(_owner);
            }
        }

        private static object TemplateOf(ObjectCore element) => element.IsFrameworkElement && Templates.TryGetValue(element, out var t) ? t : null;
    }
}
