// Stand-in helper for the Windows Runtime XML DOM: the IXmlNode members shared by every node, over
// a System.Xml node.
namespace Windows.Data.Xml.Dom
{
    public abstract class XmlNodeBase : IXmlNode
    {
        internal XmlNodeBase(global::System.Xml.XmlNode node)
        {
            this.Node = node;
        }

        /// <summary>The System.Xml node behind this one.</summary>
        internal global::System.Xml.XmlNode Node { get; private set; }

        public string NodeName
        {
            get { return this.Node.Name; }
        }

        public string InnerText
        {
            get { return this.Node.InnerText; }
            set { this.Node.InnerText = value; }
        }

        public object NodeValue
        {
            get { return this.Node.Value; }
            set { this.Node.Value = value == null ? null : value.ToString(); }
        }

        public IXmlNode ParentNode
        {
            get { return Wrap(this.Node.ParentNode); }
        }

        public XmlNodeList ChildNodes
        {
            get { return new XmlNodeList(this.Node.ChildNodes); }
        }

        public IXmlNode AppendChild(IXmlNode newChild)
        {
            this.Node.AppendChild(Unwrap(newChild));
            return newChild;
        }

        public IXmlNode RemoveChild(IXmlNode childNode)
        {
            this.Node.RemoveChild(Unwrap(childNode));
            return childNode;
        }

        public IXmlNode SelectSingleNode(string xpath)
        {
            return Wrap(this.Node.SelectSingleNode(xpath));
        }

        public XmlNodeList SelectNodes(string xpath)
        {
            return new XmlNodeList(this.Node.SelectNodes(xpath));
        }

        public string GetXml()
        {
            return this.Node.OuterXml;
        }

        internal static IXmlNode Wrap(global::System.Xml.XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            var element = node as global::System.Xml.XmlElement;
            if (element != null)
            {
                return new XmlElement(element);
            }

            var text = node as global::System.Xml.XmlText;
            if (text != null)
            {
                return new XmlText(text);
            }

            var document = node as global::System.Xml.XmlDocument;
            if (document != null)
            {
                return new XmlDocument(document);
            }

            return new XmlOtherNode(node);
        }

        internal static global::System.Xml.XmlNode Unwrap(IXmlNode node)
        {
            return ((XmlNodeBase)node).Node;
        }

        private sealed class XmlOtherNode : XmlNodeBase
        {
            public XmlOtherNode(global::System.Xml.XmlNode node)
                : base(node)
            {
            }
        }
    }
}
