// Stand-in for Cirrious.MvvmCross.Views.IMvxViewDispatcher (MvvmCross): the host's part that shows a view model's
// view for a request and carries out presentation hints (such as closing a view model).
using Cirrious.CrossCore.Core;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Views
{
    public interface IMvxViewDispatcher : IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);

        bool ChangePresentation(MvxPresentationHint hint);
    }
}
