// Stand-in support: the deferred content of a template (DataTemplate, ControlTemplate...), built anew on each Create.
using System.Collections.Generic;
using System.Xml.Linq;

namespace StandIn.Xaml
{
    public sealed class XamlTemplateContent
    {
        private readonly XamlObjectReader _reader;
        private readonly XElement _element;
        private readonly object _root;
        private readonly string _sourceName;
        private readonly List<object> _ancestors;

        internal XamlTemplateContent(XamlObjectReader reader, XElement element, object root, string sourceName, List<object> ancestors)
        {
            _reader = reader;
            _element = element;
            _root = root;
            _sourceName = sourceName;
            _ancestors = ancestors;
        }

        /// <summary>The template's content element (for hosts that want to look at it).</summary>
        public XElement Element => _element;

        /// <summary>The objects around the template when it was read (for resource look-ups).</summary>
        public IReadOnlyList<object> Ancestors => _ancestors;

        /// <summary>Builds a new copy of the content. Names go to the new content's own name scope; event handlers to the XAML's root.</summary>
        public object Create()
        {
            return _reader.LoadTemplateContent(_element, _root, _sourceName, _ancestors);
        }
    }
}
