/*
 * Entry page that picks where the app goes. It loads the kernel on a background task, then moves
 * to the UI thread to choose a destination. Unsupported devices go to the not-supported page.
 * Otherwise it may warn about low storage, then routes by the query string: a deeplink redirect to
 * radio mixes, a playback request, or a skip voice command to the player. Anything else goes to
 * the main page. The back stack is purged both on arrival and on leaving.
 */
using Nokia.Media.MusicClient.DependencyInjection;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.ViewModels;
using Nokia.Media.MusicClient.Models.InitiatePlayback;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Notification;

namespace Nokia.Media.MusicClient.Pages
{
    internal partial class LandingPage : PhoneApplicationPage
    {
        /// <summary>
        /// 1024 * 100 = 102,400 KB, compared with free space that has already been converted to KB.
        /// </summary>
        private const int DiskFreeSpaceThresholdKbytes = 1024 * 100;
        // Constructor
        public LandingPage()
        {
            InitializeComponent();

            // Taken from the locator in the constructor, so it is ready before any navigation
            // event.
            this.ViewModel = ViewModelLocator.LandingViewModel;
        }

        protected LandingViewModel ViewModel { get; set; }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // Clears the back stack when leaving, so the landing page leaves no entries behind.
            PurgeBackEntries();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            var appDispatcher = (IApplicationDispatcherService)KernelLoader.Kernel.GetService(typeof(IApplicationDispatcherService));
            // Kernel loading runs on the thread pool so it does not block navigation; Instantiate
            // then hands the routing back to the UI thread.
            Task.Run(() =>
            {
                Instantiate();
            });

            // Runs right away, before the background task has navigated anywhere.
            PurgeBackEntries();
        }

        private void Instantiate()
        {
            // Loads the full feature set only the first time; later arrivals reuse the loaded
            // kernel.
            if (!KernelLoader.HasLoaded)
            {
                KernelLoader.InitialiseComponents(KernelLoaderFeatureSet.Full, false);
            }
            
            var appDispatcher = (IApplicationDispatcherService)KernelLoader.Kernel.GetService(typeof(IApplicationDispatcherService));

         
                // Routing touches NavigationService and NavigationContext, so it runs on the UI
                // thread. The lambda is async only so it can await playback.
                appDispatcher.UiDispatch(async () =>
                {
                    // Any InvalidOperationException thrown while routing is swallowed without
                    // logging, and the page stays where it is.
                    try
                    {
                        // The device check comes first; a refused device skips the storage warning
                        // and all query-string routing.
                        if (!this.ViewModel.IsAllowedDevice(Microsoft.Devices.Environment.DeviceType, Microsoft.Phone.Info.DeviceStatus.DeviceManufacturer))
                        {
                            this.NavigationService.Navigate(new Uri("/Pages/NotSupported/NotSupportedDevice.xaml", UriKind.RelativeOrAbsolute));
                        }
                        else
                        {
                            // The storage check catches its own exceptions, so a failure there
                            // cannot stop navigation.
                            this.TryLowDiskSpaceCheck();

                            // Normal launching ...
                            if (this.NavigationContext.QueryString != null && this.NavigationContext.QueryString.Count > 0)
                            {
                                // The order of the branches matters. The redirect and playback
                                // branches are both skipped while the welcome and location prompts
                                // are still pending. For example, a deeplink redirect with both
                                // prompts pending falls through to the skip check, which ignores
                                // the prompts, and otherwise lands on the main page.
                                if (Nokia.Media.MusicClient.Models.DeeplinkRedirect.DeeplinkRedirectNavigationModel.IsRedirect(this.NavigationContext.QueryString)
                                    && !(ViewModelLocator.FirstTimeUseViewModel.ShowWelcomePrompt
                                    && ViewModelLocator.FirstTimeUseViewModel.ShowLocationPrompt))
                                {
                                    this.NavigationService.Navigate(new Uri("/Pages/Radio/RadioMixes.xaml", UriKind.RelativeOrAbsolute));
                                }
                                else if (InitiatePlaybackModel.IsPlaybackRequired(this.NavigationContext.QueryString)
                                    && !(ViewModelLocator.FirstTimeUseViewModel.ShowWelcomePrompt && ViewModelLocator.FirstTimeUseViewModel.ShowLocationPrompt))
                                {
                                    // The playback model is fetched from the kernel only when this
                                    // branch is taken.
                                    IInitiatePlaybackModel _initiatePlaybackModel = (IInitiatePlaybackModel)KernelLoader.Kernel.GetService(typeof(IInitiatePlaybackModel));
                                    bool playStatus = await _initiatePlaybackModel.PlayFromNavigationQueryStringAsync(this.NavigationContext.QueryString);
                                    // When playback succeeds, nothing is navigated here. Only a
                                    // failed playback leads to the main page.
                                    if (!playStatus)
                                    {
                                        this.NavigationService.Navigate(new Uri("/Pages/Main/MainPage.xaml", UriKind.RelativeOrAbsolute));
                                    }
                                }
                                else if (Nokia.Media.MusicClient.Models.VoiceCommands.VoiceCommandModel.IsSkipVoiceCommand(this.NavigationContext.QueryString)
                                    && ViewModelLocator.PlayerViewModel.PlayerModel.State == Microsoft.Phone.BackgroundAudio.PlayState.Playing)
                                {
                                    // The skip voice command skips the playing track as the player's next does, once
                                    // the player shows it.
                                    this.NavigationService.Navigate(new Uri("/Pages/Player/Player.xaml", UriKind.RelativeOrAbsolute));
                                    // BeginInvoke queues the skip behind the current dispatch, so
                                    // the navigation to the player starts first.
                                    this.Dispatcher.BeginInvoke(() => ViewModelLocator.PlayerViewModel.SkipForwardCommand.Execute(null));
                                }
                                else
                                {
                                    this.NavigationService.Navigate(new Uri("/Pages/Main/MainPage.xaml", UriKind.RelativeOrAbsolute));
                                }
                            }
                            else
                                this.NavigationService.Navigate(new Uri("/Pages/Main/MainPage.xaml", UriKind.RelativeOrAbsolute));
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                });
        }

        private void PurgeBackEntries()
        {
            // A NullReferenceException anywhere in the loop is swallowed and ends the purge early.
            try
            {
                // Nothing else should be able to leave any trace of activity on the backstack other than the MainPage
                while (this.NavigationService.CanGoBack)
                {
                    this.NavigationService.RemoveBackEntry();
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Detects low free space on phone storage and notify the user
        /// </summary>
        private void TryLowDiskSpaceCheck()
        {
            try
            {
                var serialiser = (Nokia.Utilities.Serialisation.ISerialiser)KernelLoader.Kernel.GetService(typeof(Nokia.Utilities.Serialisation.ISerialiser));
                // Integer division turns bytes into KB. For example, 52,428,800 bytes gives 51,200
                // KB, which is under 102,400, so the warning shows.
                long freeSpaceKbytes = serialiser.AvailableFreeSpace / 1024;

                Nokia.Utilities.Logging.Logger.Info(this, "TryLowDiskSpaceCheck: Device has {0:###,###,###,##0}KB free space", freeSpaceKbytes);

                // A result of zero, such as less than 1024 free bytes, skips the warning, as does
                // any negative value.
                if (freeSpaceKbytes > 0 && freeSpaceKbytes < DiskFreeSpaceThresholdKbytes)
                {
                    var operatingSystemEnv = (IOperatingSystemEnvironment)KernelLoader.Kernel.GetService(typeof(IOperatingSystemEnvironment));
                    var messageBox = (IMessageBox)KernelLoader.Kernel.GetService(typeof(IMessageBox));
                    
                    // The title is the same for both OS versions; only the body text differs.
                    if (operatingSystemEnv.IsWindowsPhone81())
                    {
                        messageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.LowDiskSpaceTitle, Nokia.Media.MusicClient.Translations.Resource.LowDiskSpace81Body, null);
                    }
                    else
                    {
                        messageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.LowDiskSpaceTitle, Nokia.Media.MusicClient.Translations.Resource.LowDiskSpace80Body, null);
                    }
                   
                }

            }
            catch (Exception e)
            {
                // Any failure while checking is logged as a warning and otherwise ignored.
                Nokia.Utilities.Logging.Logger.Warning(this, "TryLowDiskSpaceCheck exception: {0}", e);
            }
        }
    }
}
