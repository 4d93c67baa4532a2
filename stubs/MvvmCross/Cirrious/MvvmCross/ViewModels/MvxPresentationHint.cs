// Stand-in for Cirrious.MvvmCross.ViewModels.MvxPresentationHint (MvvmCross): a request to the host's presenter
// other than showing a view model.
namespace Cirrious.MvvmCross.ViewModels
{
    public abstract class MvxPresentationHint
    {
    }
}
