// Stand-in for Cirrious.MvvmCross.ViewModels.MvxApplication (MvvmCross): registers services in Initialize and the
// app start that the host resolves as IMvxAppStart.
using Cirrious.CrossCore;

namespace Cirrious.MvvmCross.ViewModels
{
    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart(IMvxAppStart appStart)
        {
            Mvx.RegisterSingleton<IMvxAppStart>(appStart);
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }
}
