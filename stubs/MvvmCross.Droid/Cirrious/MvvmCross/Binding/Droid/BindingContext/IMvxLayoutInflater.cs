// Stand-in for Cirrious.MvvmCross.Binding.Droid.BindingContext.IMvxLayoutInflater (MvvmCross).
using Android.Views;

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxLayoutInflater
    {
        LayoutInflater LayoutInflater { get; }
    }
}
