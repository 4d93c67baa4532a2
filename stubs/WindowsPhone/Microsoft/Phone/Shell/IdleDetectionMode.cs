// Stand-in for Windows Phone's Microsoft.Phone.Shell.IdleDetectionMode.
namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled = 0,
        Disabled = 1,
    }
}
