// Stand-in for Cirrious.MvvmCross.Droid.Views.IMvxAndroidViewModelLoader (MvvmCross).
using System;
using Android.Content;
using Android.OS;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewModelLoader
    {
        IMvxViewModel Load(Intent intent, Bundle savedState, Type viewModelTypeHint);
    }
}
