// Stand-in for Windows.Data.Xml.Dom.XmlElement (Windows Runtime).
namespace Windows.Data.Xml.Dom
{
    public sealed class XmlElement : XmlNodeBase
    {
        internal XmlElement(global::System.Xml.XmlElement element)
            : base(element)
        {
        }

        public string TagName
        {
            get { return this.Node.Name; }
        }

        public string GetAttribute(string attributeName)
        {
            // A missing attribute reads as an empty string, as in the Windows Runtime.
            return ((global::System.Xml.XmlElement)this.Node).GetAttribute(attributeName);
        }

        public void SetAttribute(string attributeName, string attributeValue)
        {
            ((global::System.Xml.XmlElement)this.Node).SetAttribute(attributeName, attributeValue);
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(((global::System.Xml.XmlElement)this.Node).GetElementsByTagName(tagName));
        }
    }
}
