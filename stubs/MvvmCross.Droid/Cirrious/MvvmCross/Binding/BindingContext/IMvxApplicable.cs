// Stand-in for Cirrious.MvvmCross.Binding.BindingContext.IMvxApplicable (MvvmCross).
namespace Cirrious.MvvmCross.Binding.BindingContext
{
    public interface IMvxApplicable
    {
        void Apply();
    }
}
