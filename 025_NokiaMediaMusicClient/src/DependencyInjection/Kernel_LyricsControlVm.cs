/*
 * Lazily creates the single lyrics control view model, stores it, then sets eleven service
 * properties from the matching Get methods. Clear drops the stored view model so the next Get
 * builds and wires a new one; Rebind supplies a replacement that Get returns without setting any
 * property on it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels.Lyrics;

    [CoverageExcludeAttribute]
    public static class Kernel_LyricsControlVm
    {
        private static ILyricsControlVm _LyricsControlVm;
        public static ILyricsControlVm Get(int depth = 0)
        {
            if (_LyricsControlVm != null)
            {
                return _LyricsControlVm;
            }
            LyricsControlVm lyricsControlVm;
            lock (typeof(ILyricsControlVm))
            {
                if (_LyricsControlVm != null)
                {
                    return _LyricsControlVm;
                }
                lyricsControlVm = new LyricsControlVm();
                // Stored before wiring, so a dependency whose construction calls back into this
                // Get receives this same instance instead of creating a second one.
                _LyricsControlVm = lyricsControlVm;
            }
            lyricsControlVm.Analytics = Kernel_MusicClientAnalytics.Get(depth + 1);
            // The culture property is filled from Kernel_ChangeApplicationCulture, and
            // MusicApiFactory below from Kernel_MusicClientFactory, so property names differ from
            // the bindings used.
            lyricsControlVm.ApplicationCulture = Kernel_ChangeApplicationCulture.Get(depth + 1);
            lyricsControlVm.ApplicationSettings = Kernel_ApplicationSettings.Get(depth + 1);
            lyricsControlVm.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(depth + 1);
            lyricsControlVm.FeatureInjection = Kernel_FeatureInjection.Get(depth + 1);
            lyricsControlVm.MessageBox = Kernel_MessageBox.Get(depth + 1);
            lyricsControlVm.MusicApiFactory = Kernel_MusicClientFactory.Get(depth + 1);
            lyricsControlVm.Navigation = Kernel_NavigationModel.Get(depth + 1);
            lyricsControlVm.SignInManager = Kernel_SignInManager.Get(depth + 1);
            lyricsControlVm.UserEntitlements = Kernel_UserEntitlements.Get(depth + 1);
            lyricsControlVm.ApplicationDispatcher = Kernel_ApplicationDispatcherService.Get(depth + 1);
            return _LyricsControlVm;
        }

        public static void Clear()
        {
            _LyricsControlVm = null;
        }

        public static void Rebind(ILyricsControlVm value)
        {
            _LyricsControlVm = value;
        }
    }
}
