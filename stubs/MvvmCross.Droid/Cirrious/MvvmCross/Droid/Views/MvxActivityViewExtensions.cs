// Stand-in for Cirrious.MvvmCross.Droid.Views.MvxActivityViewExtensions (MvvmCross): an Mvx activity's life cycle loads
// its view model from the intent when it is created, and reports activity results.
using System;
using Android.App;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Droid.Views;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.Droid.Views
{
    public static class MvxActivityViewExtensions
    {
        public static void AddEventListeners(this IMvxEventSourceActivity activity)
        {
            if (activity is IMvxAndroidView view)
            {
                activity.CreateWillBeCalled += (s, e) => OnViewCreate(view, e.Value);
                activity.DestroyCalled += (s, e) => OnViewDestroy(view);
                activity.ActivityResultCalled += (s, e) =>
                {
                    IMvxIntentResultSink sink;
                    if (Mvx.TryResolve(out sink)) sink.OnResult(new MvxIntentResultEventArgs(e.Value.RequestCode, e.Value.ResultCode, e.Value.Data));
                };
            }
        }

        public static void OnViewCreate(this IMvxAndroidView view, Bundle bundle)
        {
            var activity = (Activity)view;
            // Splash screens run the set-up themselves and have no view model of their own.
            if (view is IMvxAndroidSplashScreenActivity) return;
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(activity.ApplicationContext).EnsureInitialized();
            if (view.ViewModel != null) return;
            var viewModel = view.LoadViewModel(bundle);
            view.ViewModel = viewModel;
        }

        public static IMvxViewModel LoadViewModel(this IMvxAndroidView view, Bundle savedState)
        {
            var activity = (Activity)view;
            var hint = view.FindAssociatedViewModelTypeOrNull();
            if (hint == typeof(MvxNullViewModel)) return new MvxNullViewModel();
            var loader = Mvx.Resolve<IMvxAndroidViewModelLoader>();
            return loader.Load(activity.Intent, savedState, hint);
        }

        public static void OnViewDestroy(this IMvxAndroidView view)
        {
        }

        public static Type FindAssociatedViewModelType(this IMvxAndroidView view)
        {
            return view.FindAssociatedViewModelTypeOrNull();
        }
    }
}
