// Stand-in for Silverlight's System.Windows.Markup.XmlLanguage.
namespace System.Windows.Markup
{
    public sealed class XmlLanguage
    {
        private XmlLanguage(string tag)
        {
            IetfLanguageTag = tag;
        }

        public string IetfLanguageTag { get; }

        public static XmlLanguage GetLanguage(string ietfLanguageTag) => new XmlLanguage(ietfLanguageTag ?? "");
    }
}
