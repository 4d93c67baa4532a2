// Stand-in support: the attributes of one layout XML element as an IAttributeSet.
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Android.Util;

namespace StandIn.Android
{
    public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly XAttribute[] _attributes;

        public XmlAttributeSet(XElement element, string source)
        {
            Element = element;
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
            var info = (IXmlLineInfo)element;
            PositionDescription = source + (info.HasLineInfo() ? ":" + info.LineNumber : "");
        }

        public XElement Element { get; private set; }

        public int AttributeCount
        {
            get { return _attributes.Length; }
        }

        public string PositionDescription { get; private set; }

        public string GetAttributeName(int index)
        {
            return _attributes[index].Name.LocalName;
        }

        public string GetAttributeNamespace(int index)
        {
            return _attributes[index].Name.NamespaceName;
        }

        public string GetAttributeValue(int index)
        {
            return _attributes[index].Value;
        }

        /// <summary>The attribute's value; a null namespace matches any (app attributes use their own namespaces).</summary>
        public string GetAttributeValue(string namespaceURI, string name)
        {
            foreach (var attribute in _attributes)
            {
                if (attribute.Name.LocalName != name) continue;
                if (namespaceURI == null || attribute.Name.NamespaceName == namespaceURI) return attribute.Value;
                if (namespaceURI != LayoutAttributes.AndroidNamespace && attribute.Name.NamespaceName.StartsWith("http://schemas.android.com/apk/res", StringComparison.Ordinal)) return attribute.Value;
            }
            return null;
        }

        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            var value = GetAttributeValue(namespaceURI, attribute);
            if (value == null || !value.StartsWith("@", StringComparison.Ordinal)) return defaultValue;
            return AndroidHost.Resources?.ResolveReference(value) ?? defaultValue;
        }

        public int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue)
        {
            var value = GetAttributeValue(namespaceURI, attribute);
            if (value == null) return defaultValue;
            if (value.StartsWith("@integer/", StringComparison.Ordinal)) return AndroidHost.Resources?.GetIntegerByName(value.Substring(9)) ?? defaultValue;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed) ? parsed : defaultValue;
        }

        public bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue)
        {
            var value = GetAttributeValue(namespaceURI, attribute);
            return value == null ? defaultValue : value == "true";
        }

        public float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue)
        {
            var value = GetAttributeValue(namespaceURI, attribute);
            return value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) ? parsed : defaultValue;
        }
    }
}
