// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxViewModelLoader (MvvmCross): creates a view model for a request.
namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }
}
