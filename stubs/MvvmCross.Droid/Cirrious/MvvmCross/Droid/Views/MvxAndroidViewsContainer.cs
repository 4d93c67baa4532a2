// Stand-in for MvvmCross's Android views container: translates requests to intents (the request travels as JSON in
// the "MvxLaunchData" extra) and loads an activity's view model from its intent.
using System;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.CrossCore.Exceptions;
using Cirrious.MvvmCross.Platform;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.Droid.Views
{
    public class MvxAndroidViewsContainer : MvxViewsContainer, IMvxAndroidViewModelRequestTranslator, IMvxAndroidViewModelLoader
    {
        public const string ExtrasKey = "MvxLaunchData";

        private readonly Context _applicationContext;

        public MvxAndroidViewsContainer(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public Intent GetIntentFor(MvxViewModelRequest request)
        {
            var viewType = GetViewType(request.ViewModelType);
            var intent = new Intent(_applicationContext, viewType);
            var serializer = Mvx.Resolve<IMvxNavigationSerializer>();
            intent.PutExtra(ExtrasKey, serializer.Serializer.SerializeObject(request));
            intent.AddFlags(ActivityFlags.NewTask);
            return intent;
        }

        public IMvxViewModel Load(Intent intent, Bundle savedState, Type viewModelTypeHint)
        {
            var loader = Mvx.Resolve<IMvxViewModelLoader>();
            if (intent == null) return loader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(viewModelTypeHint), null);
            if (intent.Action == Intent.ActionMain || intent.Extras == null || !intent.HasExtra(ExtrasKey))
            {
                if (viewModelTypeHint == null) throw new MvxException("no view model type for " + intent);
                return loader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(viewModelTypeHint), null);
            }
            var text = intent.GetStringExtra(ExtrasKey);
            var request = Mvx.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(text);
            if (request.ViewModelType == null) request.ViewModelType = viewModelTypeHint;
            return loader.LoadViewModel(request, null);
        }
    }
}
