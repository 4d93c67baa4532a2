// Stand-in for Cirrious.MvvmCross.ViewModels.MvxAppStart<TViewModel> (MvvmCross): starts at a fixed view model.
namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart
        where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            ShowViewModel<TViewModel>(hint);
        }
    }
}
