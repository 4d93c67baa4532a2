// Stand-in for Windows Phone's Microsoft.Phone.Shell.ApplicationBarMode.
namespace Microsoft.Phone.Shell
{
    public enum ApplicationBarMode
    {
        Default = 0,
        Minimized = 1,
    }
}
