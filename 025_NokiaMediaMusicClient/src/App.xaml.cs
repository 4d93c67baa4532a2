using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Theme;
using Nokia.Media.MusicClient.UIControls;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// The application: its resources (App.xaml), the root frame (the app's enhanced frame, with the protocol
    /// mapper for links the app is launched with) and the lifecycle hooks the kernel needs.
    /// </summary>
    public partial class App : Application
    {
        private bool _phoneApplicationInitialized;

        public App()
        {
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            new ThemeManager().ApplyTheme();
            InitializePhoneApplication();
        }

        /// <summary>
        /// The frame every page of the app is shown in.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        private void InitializePhoneApplication()
        {
            if (_phoneApplicationInitialized)
            {
                return;
            }

            RootFrame = new EnhancedPhoneApplicationFrame();
            RootFrame.UriMapper = (UriMapperBase)Resources["ProtocolMapper"];
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.Navigated += StartDelayedComponents;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            _phoneApplicationInitialized = true;
        }

        /// <summary>
        /// The frame becomes the visual root once the first page is there.
        /// </summary>
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
            {
                RootVisual = RootFrame;
            }

            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        /// <summary>
        /// The rest of the app (account, downloads, push notifications, voice commands, the update check) starts once
        /// the kernel has loaded and a page of the app proper is shown (not the landing page or the welcome prompt).
        /// </summary>
        private void StartDelayedComponents(object sender, NavigationEventArgs e)
        {
            if (!KernelLoader.HasLoaded || e.Content is Pages.LandingPage || e.Content is Pages.FTU.WelcomePrompt)
            {
                return;
            }

            RootFrame.Navigated -= StartDelayedComponents;
            if (!KernelLoader.HasDelayLoaded)
            {
                RootFrame.Dispatcher.BeginInvoke(KernelLoader.InitialiseDelayedComponents);
            }
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // The landing page loads the kernel and tells its services that the app launched.
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // The dispatcher service passes activation on to the services; a page shown again after tombstoning
            // loads the kernel itself.
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            if (KernelLoader.HasLoaded)
            {
                KernelLoader.ShutdownComponents();
            }
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (KernelLoader.HasLoaded)
            {
                Kernel_MusicClientLogger.Get().Log(e.Exception, ClientLogCategory.NavigationFailure);
            }

            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (KernelLoader.HasLoaded)
            {
                Kernel_MusicClientLogger.Get().Log(e.ExceptionObject, ClientLogCategory.UnhandledException, true);
            }

            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }
}
