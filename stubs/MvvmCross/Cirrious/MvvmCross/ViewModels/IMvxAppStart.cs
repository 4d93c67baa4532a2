// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxAppStart (MvvmCross): shows the first view model.
namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }
}
