// Stand-in for Windows.Data.Xml.Dom.XmlText (Windows Runtime).
namespace Windows.Data.Xml.Dom
{
    public sealed class XmlText : XmlNodeBase
    {
        internal XmlText(global::System.Xml.XmlText text)
            : base(text)
        {
        }

        public string Data
        {
            get { return this.Node.Value; }
            set { this.Node.Value = value; }
        }
    }
}
