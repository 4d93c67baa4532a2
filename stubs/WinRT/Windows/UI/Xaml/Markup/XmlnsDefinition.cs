// Stand-in for Windows.UI.Xaml.Markup.XmlnsDefinition (Windows Runtime).
namespace Windows.UI.Xaml.Markup
{
    public struct XmlnsDefinition
    {
        public string XmlNamespace;
        public string Namespace;
    }
}
