// Stand-in for Cirrious.MvvmCross.Droid.Views.IMvxAndroidViewModelRequestTranslator (MvvmCross).
using Android.Content;
using Cirrious.MvvmCross.ViewModels;

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidViewModelRequestTranslator
    {
        Intent GetIntentFor(MvxViewModelRequest request);
    }
}
