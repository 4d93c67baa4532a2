// Stand-in for Silverlight's System.Windows.Media.FontFamily.
namespace System.Windows.Media
{
    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; }

        public override string ToString() => Source;
    }
}
