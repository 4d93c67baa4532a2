// Stand-in for Cirrious.MvvmCross.Droid.Views.IMvxAndroidSplashScreenActivity (MvvmCross).
namespace Cirrious.MvvmCross.Droid.Views
{
    public interface IMvxAndroidSplashScreenActivity
    {
        void InitializationComplete();
    }
}
