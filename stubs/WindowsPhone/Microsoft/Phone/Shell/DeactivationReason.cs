// Stand-in for Windows Phone's Microsoft.Phone.Shell.DeactivationReason.
namespace Microsoft.Phone.Shell
{
    public enum DeactivationReason
    {
        ApplicationAction = 0,
        PowerSavingModeOn = 1,
        ResourcesUnavailable = 2,
        UserAction = 3,
    }
}
