// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.IMvxBindingContextOwner (MvvmCross).
namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}
