// Stand-in for Windows.UI.Xaml.ApplicationTheme (Windows Runtime).
namespace Windows.UI.Xaml
{
    public enum ApplicationTheme
    {
        Light = 0,
        Dark = 1,
    }
}
