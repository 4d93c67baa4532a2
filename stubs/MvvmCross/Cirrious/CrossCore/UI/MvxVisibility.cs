// Stand-in for Cirrious.CrossCore.UI.MvxVisibility (MvvmCross): platform-neutral visibility.
namespace Cirrious.CrossCore.UI
{
    public enum MvxVisibility
    {
        Visible,
        Collapsed,
        Hidden,
    }
}
