// Stand-in for Cirrious.MvvmCross.Droid.Views.IMvxAndroidView (MvvmCross).
using Android.Content;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxView, IMvxLayoutInflater, IMvxBindingContextOwner
    {
        void MvxInternalStartActivityForResult(Intent intent, int requestCode);
    }
}
