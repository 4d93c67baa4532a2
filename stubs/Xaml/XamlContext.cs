// Stand-in support: where the XAML reader is while it builds objects (root, name scope, ancestors, namespaces).
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace StandIn.Xaml
{
    public sealed class XamlContext
    {
        private readonly List<object> _ancestors;

        internal XamlContext(XamlObjectReader reader, object root, object nameScope, string sourceName, IEnumerable<object> ancestors)
        {
            Reader = reader;
            Root = root;
            NameScope = nameScope;
            SourceName = sourceName;
            _ancestors = ancestors != null ? new List<object>(ancestors) : new List<object>();
        }

        public XamlObjectReader Reader { get; }

        public XamlHost Host => Reader.Host;

        /// <summary>The object event handlers are looked up on (the x:Class instance, or the first object).</summary>
        public object Root { get; internal set; }

        /// <summary>The object whose name table x:Name entries go to (the root, or a template's created root).</summary>
        public object NameScope { get; internal set; }

        /// <summary>File or URI the XAML came from (for messages).</summary>
        public string SourceName { get; }

        /// <summary>The objects being built, outermost first (the last is the object whose member is being set).</summary>
        public IReadOnlyList<object> Ancestors => _ancestors;

        /// <summary>Free slot for host state during one load.</summary>
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        /// <summary>The XML element being read.</summary>
        public XElement CurrentElement { get; internal set; }

        internal void Push(object instance) => _ancestors.Add(instance);

        internal void Pop() => _ancestors.RemoveAt(_ancestors.Count - 1);

        internal List<object> SnapshotAncestors() => new List<object>(_ancestors);

        public string Where
        {
            get
            {
                var info = CurrentElement as IXmlLineInfo;
                return (SourceName ?? "xaml") + (info != null && info.HasLineInfo() ? "(" + info.LineNumber + ")" : "");
            }
        }

        /// <summary>Resolves a "prefix:Name" type name (as in TargetType="phone:PhoneApplicationPage") in the current element's namespaces.</summary>
        public Type ResolveTypeName(string qualifiedName)
        {
            if (string.IsNullOrEmpty(qualifiedName)) return null;
            string prefix = "";
            string name = qualifiedName.Trim();
            int colon = name.IndexOf(':');
            if (colon >= 0)
            {
                prefix = name.Substring(0, colon);
                name = name.Substring(colon + 1);
            }
            XNamespace ns = prefix.Length == 0
                ? (CurrentElement != null ? CurrentElement.GetDefaultNamespace() : XNamespace.None)
                : (CurrentElement?.GetNamespaceOfPrefix(prefix) ?? XNamespace.None);
            return Reader.ResolveType(ns, name, this, throwIfMissing: true);
        }

        /// <summary>Turns a markup-extension argument (string or nested extension) into a value of the given type.</summary>
        public object Evaluate(object argument, Type targetType)
        {
            if (argument is MarkupExtensionNode node)
            {
                return Host.ProvideValue(node, null, this);
            }
            if (argument is string text && targetType != null && targetType != typeof(object) && targetType != typeof(string))
            {
                return Reader.ConvertText(text, targetType, null, this);
            }
            return argument;
        }

        public XamlLoadException Error(string message, Exception inner = null)
        {
            return new XamlLoadException(Where + ": " + message, inner);
        }
    }
}
