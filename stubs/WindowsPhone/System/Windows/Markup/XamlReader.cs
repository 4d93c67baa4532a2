// Stand-in for Silverlight's System.Windows.Markup.XamlReader: builds the objects a XAML text describes (through the
// host-neutral XAML reader the pages use).
namespace System.Windows.Markup
{
    public static class XamlReader
    {
        public static object Load(string xaml)
        {
            return StandIn.WindowsPhone.XamlLoader.Load(xaml);
        }
    }
}
