// Stand-in for Cirrious.MvvmCross.Droid.Views.IMvxMultipleViewModelCache (MvvmCross).
using System;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxMultipleViewModelCache
    {
        void Cache(IMvxViewModel toCache);

        IMvxViewModel GetAndClear(Type viewModelType);
    }
}
