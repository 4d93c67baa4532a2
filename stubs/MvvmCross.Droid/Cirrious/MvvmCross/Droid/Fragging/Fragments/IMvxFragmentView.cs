// Stand-in for Cirrious.MvvmCross.Droid.Fragging.Fragments.IMvxFragmentView (MvvmCross).
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Views;

namespace Cirrious.MvvmCross.Droid.Fragging.Fragments
{
    public interface IMvxFragmentView : IMvxBindingContextOwner, IMvxView
    {
        object DataContext { get; set; }
    }
}
