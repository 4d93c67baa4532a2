// Stand-in for Windows.Data.Xml.Dom.XmlNodeList (Windows Runtime).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Data.Xml.Dom
{
    public sealed class XmlNodeList : IReadOnlyList<IXmlNode>
    {
        private readonly List<IXmlNode> nodes;

        internal XmlNodeList(global::System.Xml.XmlNodeList nodes)
        {
            this.nodes = nodes.Cast<global::System.Xml.XmlNode>().Select(XmlNodeBase.Wrap).ToList();
        }

        public int Count
        {
            get { return this.nodes.Count; }
        }

        public uint Length
        {
            get { return (uint)this.nodes.Count; }
        }

        public IXmlNode this[int index]
        {
            get { return this.nodes[index]; }
        }

        public IEnumerator<IXmlNode> GetEnumerator()
        {
            return this.nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
