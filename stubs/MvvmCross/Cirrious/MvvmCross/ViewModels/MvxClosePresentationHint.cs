// Stand-in for Cirrious.MvvmCross.ViewModels.MvxClosePresentationHint (MvvmCross): asks the presenter to close the
// view of a view model.
namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }
}
