/*
 * Shows AppStartupViewModel when MvvmCross starts the app with no hint; with a non-null hint,
 * Start does nothing and no view model is shown.
 */
using Nokia.Music.ViewModels;

namespace Nokia.Music
{
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Platform;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features.Diagnostics;
    using Nokia.Music.Features.Utilities.Logging;

    public class AppStartup : MvxNavigatingObject, IMvxAppStart
    {
        public void Start(object hint = null)
        {
            if (hint == null)
            {
                this.ShowViewModel<AppStartupViewModel>();
            }
        }
    }
}
