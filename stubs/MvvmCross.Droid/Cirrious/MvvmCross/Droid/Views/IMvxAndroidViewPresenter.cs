// Stand-in for Cirrious.MvvmCross.Droid.Views.IMvxAndroidViewPresenter (MvvmCross).
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void ChangePresentation(MvxPresentationHint hint);
    }
}
