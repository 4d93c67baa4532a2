// Stand-in for Windows Phone's Microsoft.Phone.Shell.StartupMode.
namespace Microsoft.Phone.Shell
{
    public enum StartupMode
    {
        Launch = 0,
        Activate = 1,
    }
}
