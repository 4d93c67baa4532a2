// Stand-in for Cirrious.MvvmCross.Droid.Views.MvxAndroidViewPresenter (MvvmCross): a request starts the view's activity;
// a close hint finishes the activity showing that view model.
using Android.App;
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        protected Activity Activity
        {
            get { return Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity; }
        }

        public virtual void Show(MvxViewModelRequest request)
        {
            var intent = CreateIntentForRequest(request);
            Show(intent);
        }

        protected virtual void Show(Intent intent)
        {
            var activity = Activity;
            if (activity == null)
            {
                MvxTrace.Warning("Cannot Resolve current top activity");
                return;
            }
            activity.StartActivity(intent);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            return Mvx.Resolve<IMvxAndroidViewModelRequestTranslator>().GetIntentFor(request);
        }

        public virtual void ChangePresentation(MvxPresentationHint hint)
        {
            if (hint is MvxClosePresentationHint close)
            {
                Close(close.ViewModelToClose);
                return;
            }
            MvxTrace.Warning("Hint ignored {0}", hint.GetType().Name);
        }

        public virtual void Close(IMvxViewModel viewModel)
        {
            var activity = Activity;
            var view = activity as IMvxView;
            if (view == null)
            {
                MvxTrace.Warning("Ignoring close for viewmodel - rootframe has no current page");
                return;
            }
            if (view.ViewModel != viewModel)
            {
                MvxTrace.Warning("Ignoring close for viewmodel - rootframe's current page is not the view for the requested viewmodel");
                return;
            }
            activity.Finish();
        }
    }
}
