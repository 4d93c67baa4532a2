// Stand-in for Cirrious.MvvmCross.ViewModels.MvxViewModelRequest<TViewModel> (MvvmCross).
namespace Cirrious.MvvmCross.ViewModels
{
    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest(IMvxBundle parameterBundle, IMvxBundle presentationBundle, MvxRequestedBy requestedBy)
            : base(typeof(TViewModel), parameterBundle, presentationBundle, requestedBy)
        {
        }
    }
}
