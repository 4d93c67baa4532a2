/*
 * Shows view models into a given container resource, either by generic type or by Type, with
 * optional parameter dictionaries. The generic overloads also take optional entry and exit
 * animation ids. It hides a view model by its type, and every call returns a bool.
 */
using System;
using Android.Support.V4.App;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using System.Collections.Generic;

namespace GarvaTo.Droid.ClientSpecific
{
    public interface IExtendedAndroidViewDispatcher 
    {
        bool ShowViewModel<T>(int containerResId, int? entryAnimation = null, int? exitAnimation = null) where T : IMvxViewModel;

        bool ShowViewModel<T>(int containerResId, IDictionary<string, string> parameters, int? entryAnimation = null, int? exitAnimation = null) where T : IMvxViewModel;

        bool ShowViewModel(Type viewModelType, int containerResId);

        bool ShowViewModel(Type viewModelType, int containerResId, IDictionary<string, string> parameters);

        bool HideViewModel<T>() where T : IMvxViewModel;
    }
}
