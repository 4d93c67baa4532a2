// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.MvxInlineBindingTarget (MvvmCross).
namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public class MvxInlineBindingTarget<TViewModel>
    {
        public MvxInlineBindingTarget(IMvxBindingContextOwner bindingContextOwner)
        {
            BindingContextOwner = bindingContextOwner;
        }

        public IMvxBindingContextOwner BindingContextOwner { get; private set; }
    }
}
