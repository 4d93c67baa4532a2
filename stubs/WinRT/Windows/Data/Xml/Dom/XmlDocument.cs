// Stand-in for Windows.Data.Xml.Dom.XmlDocument (Windows Runtime); hands on to System.Xml.
namespace Windows.Data.Xml.Dom
{
    public sealed class XmlDocument : XmlNodeBase
    {
        public XmlDocument()
            : this(new global::System.Xml.XmlDocument())
        {
        }

        internal XmlDocument(global::System.Xml.XmlDocument document)
            : base(document)
        {
        }

        private global::System.Xml.XmlDocument Document
        {
            get { return (global::System.Xml.XmlDocument)this.Node; }
        }

        public XmlElement DocumentElement
        {
            get { return this.Document.DocumentElement == null ? null : new XmlElement(this.Document.DocumentElement); }
        }

        public void LoadXml(string xml)
        {
            this.Document.LoadXml(xml);
        }

        public XmlElement CreateElement(string tagName)
        {
            return new XmlElement(this.Document.CreateElement(tagName));
        }

        public XmlText CreateTextNode(string data)
        {
            return new XmlText(this.Document.CreateTextNode(data));
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(this.Document.GetElementsByTagName(tagName));
        }
    }
}
