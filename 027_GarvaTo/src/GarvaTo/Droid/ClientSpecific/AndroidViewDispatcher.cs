using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// The app's view dispatcher: besides opening a view model's page, it shows and hides view
    /// models as fragments inside a container of the current page, on the UI thread.
    /// </summary>
    public class AndroidViewDispatcher : MvxAndroidViewDispatcher, IExtendedAndroidViewDispatcher
    {
        private readonly IExtendedAndroidViewPresenter _presenter;

        public AndroidViewDispatcher(CustomPresenter presenter)
            : base(presenter)
        {
            _presenter = presenter;
        }

        public bool ShowViewModel<T>(int containerResId, int? entryAnimation = null, int? exitAnimation = null)
            where T : IMvxViewModel
        {
            return Show(typeof(T), containerResId, null, entryAnimation, exitAnimation);
        }

        public bool ShowViewModel<T>(int containerResId, IDictionary<string, string> parameters, int? entryAnimation = null, int? exitAnimation = null)
            where T : IMvxViewModel
        {
            return Show(typeof(T), containerResId, parameters, entryAnimation, exitAnimation);
        }

        public bool ShowViewModel(Type viewModelType, int containerResId)
        {
            return Show(viewModelType, containerResId, null, null, null);
        }

        public bool ShowViewModel(Type viewModelType, int containerResId, IDictionary<string, string> parameters)
        {
            return Show(viewModelType, containerResId, parameters, null, null);
        }

        public bool HideViewModel<T>()
            where T : IMvxViewModel
        {
            var request = MvxViewModelRequest.GetDefaultRequest(typeof(T));
            return RequestMainThreadAction(() => _presenter.Hide(request));
        }

        private bool Show(Type viewModelType, int containerResId, IDictionary<string, string> parameters, int? entryAnimation, int? exitAnimation)
        {
            var request = MvxViewModelRequest.GetDefaultRequest(viewModelType);
            if (parameters != null)
            {
                request.ParameterValues = new Dictionary<string, string>(parameters);
            }

            return RequestMainThreadAction(() => _presenter.Show(request, containerResId, entryAnimation, exitAnimation));
        }
    }
}
