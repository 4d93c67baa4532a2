using Android.OS;
using Android.Views;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;

namespace GarvaTo.Droid.Views
{
    /// <summary>
    /// Splash screen shown while MvvmCross setup runs; once setup has completed the first
    /// navigation is triggered.
    /// </summary>
    public abstract class MvxSplashScreenActivity : MvxActionBarActivity, IMvxAndroidSplashScreenActivity
    {
        private const int NoContent = 0;

        private readonly int _resourceId;

        private bool _isResumed;

        protected MvxSplashScreenActivity(int resourceId = NoContent)
        {
            this._resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            this.RequestWindowFeature(WindowFeatures.NoTitle);

            // Setup is started before the base class runs, as the splash screen manages its own
            // initialisation and has no view model to load.
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(this.ApplicationContext);

            base.OnCreate(bundle);

            if (this._resourceId != NoContent)
            {
                this.SetContentView(this._resourceId);
            }

            this._isResumed = false;
            setup.InitializeFromSplashScreen(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            this._isResumed = true;
        }

        protected override void OnPause()
        {
            this._isResumed = false;
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(this.ApplicationContext);
            setup.RemoveSplashScreen(this);
            base.OnPause();
        }

        public virtual void InitializationComplete()
        {
            // A splash screen already hidden again (for instance by a newer launch) does not
            // navigate; the one in front does.
            if (!this._isResumed)
            {
                return;
            }

            this.TriggerFirstNavigate();
        }

        protected virtual void TriggerFirstNavigate()
        {
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }
}
