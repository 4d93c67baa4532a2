// Stand-in for Cirrious.MvvmCross.ViewModels.MvxNavigatingObject (MvvmCross): builds view-model requests and hands
// them, and presentation hints, to the host's IMvxViewDispatcher. Parameters given as an object are read from its
// public properties, or taken as they are when it is a string dictionary.
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Platform;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.ViewModels
{
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected IMvxViewDispatcher ViewDispatcher
        {
            get
            {
                IMvxViewDispatcher dispatcher;
                return Mvx.TryResolve(out dispatcher) ? dispatcher : null;
            }
        }

        protected bool ChangePresentation(MvxPresentationHint hint)
        {
            IMvxViewDispatcher dispatcher = ViewDispatcher;
            return dispatcher != null && dispatcher.ChangePresentation(hint);
        }

        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), new MvxBundle(parameterValuesObject.ToSimplePropertyDictionary()), presentationBundle, requestedBy);
        }

        protected bool ShowViewModel<TViewModel>(IMvxBundle parameterBundle, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), parameterBundle, presentationBundle, requestedBy);
        }

        protected bool ShowViewModel(Type viewModelType, object parameterValuesObject = null, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
        {
            return ShowViewModel(viewModelType, new MvxBundle(parameterValuesObject.ToSimplePropertyDictionary()), presentationBundle, requestedBy);
        }

        protected bool ShowViewModel(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
        {
            MvxViewModelRequest request = new MvxViewModelRequest(viewModelType, parameterBundle, presentationBundle, requestedBy ?? MvxRequestedBy.UserAction);
            IMvxViewDispatcher dispatcher = ViewDispatcher;
            if (dispatcher == null)
            {
                MvxTrace.Warning("No view dispatcher to show {0}", viewModelType.Name);
                return false;
            }

            return dispatcher.ShowViewModel(request);
        }
    }
}
