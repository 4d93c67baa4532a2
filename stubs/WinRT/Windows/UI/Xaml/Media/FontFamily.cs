// Stand-in for Windows.UI.Xaml.Media.FontFamily. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Media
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
