// Stand-in for Silverlight's System.Windows.FontStyles.
namespace System.Windows
{
    public static class FontStyles
    {
        public static FontStyle Normal => new FontStyle(0);

        public static FontStyle Italic => new FontStyle(2);
    }
}
