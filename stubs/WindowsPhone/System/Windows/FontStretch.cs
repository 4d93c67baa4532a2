// Stand-in for Silverlight's System.Windows.FontStretch.
namespace System.Windows
{
    public struct FontStretch
    {
        internal FontStretch(int stretch)
        {
            Stretch = stretch;
        }

        internal int Stretch { get; }
    }
}
