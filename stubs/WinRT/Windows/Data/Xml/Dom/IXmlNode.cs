// Stand-in for Windows.Data.Xml.Dom.IXmlNode (Windows Runtime).
namespace Windows.Data.Xml.Dom
{
    public interface IXmlNode
    {
        string NodeName { get; }
        string InnerText { get; set; }
        object NodeValue { get; set; }
        IXmlNode ParentNode { get; }
        XmlNodeList ChildNodes { get; }
        IXmlNode AppendChild(IXmlNode newChild);
        IXmlNode RemoveChild(IXmlNode childNode);
        IXmlNode SelectSingleNode(string xpath);
        XmlNodeList SelectNodes(string xpath);
        string GetXml();
    }
}
