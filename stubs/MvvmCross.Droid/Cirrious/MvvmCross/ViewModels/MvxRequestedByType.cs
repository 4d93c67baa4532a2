// Stand-in for Cirrious.MvvmCross.ViewModels.MvxRequestedByType (MvvmCross).
namespace Cirrious.MvvmCross.ViewModels
{
    public enum MvxRequestedByType
    {
        Unknown,
        Bookmark,
        UserAction,
        Other,
        AutomatedService,
    }
}
