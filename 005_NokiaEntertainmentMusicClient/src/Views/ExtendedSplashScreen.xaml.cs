using System;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Strings;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.Views
{
    /// <summary>
    /// Shown on the first activation while the app starts: it builds the root frame (with the
    /// shared media element and progress control the loader takes from it), runs the start-up
    /// initialisation, then hands the launch to the loader, which navigates to the first-time-use
    /// view or the main page.
    /// </summary>
    internal sealed partial class ExtendedSplashScreen : UserControl
    {
        private readonly SplashScreen _splashScreen;
        private bool _started;

        public ExtendedSplashScreen(SplashScreen splashScreen)
        {
            InitializeComponent();
            _splashScreen = splashScreen;
            StatusText.Text = Translation.FTUAppLoadingPreparingMessage;
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Where the system's splash image lies, so this screen can continue it seamlessly.
        /// </summary>
        public SplashScreen SplashScreen
        {
            get { return _splashScreen; }
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_started)
            {
                return;
            }

            _started = true;
            var applicationLoader = Kernel_ApplicationLoader.Get();

            var rootFrame = new Frame { Template = (ControlTemplate)Resources["RootFrameTemplate"] };
            Window.Current.Content = rootFrame;
            rootFrame.ApplyTemplate();
            applicationLoader.PullResourcesFromRootFrame();

            try
            {
                await applicationLoader.InitialiseAsync();

                // The push channel: registered with the music service now and again whenever the account changes.
                Kernel_PushNotifications.Get().RegisterPushNotifications();
            }
            catch (Exception exception)
            {
                // The app still starts: what failed to initialise is retried by its own users.
                Logger.Error(this, "Initialisation failed: {0}", exception);
            }

            await applicationLoader.HandleLaunch();
        }
    }
}
