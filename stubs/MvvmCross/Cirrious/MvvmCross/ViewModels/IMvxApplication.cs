// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxApplication (MvvmCross): the app's platform-neutral part.
namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }
}
