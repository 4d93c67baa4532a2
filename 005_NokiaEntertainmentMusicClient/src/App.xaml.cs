namespace Nokia.Entertainment.Music.Client
{
    using System.Threading.Tasks;
    using global::Nokia.Entertainment.Music.Client.DependencyInjection;
    using global::Nokia.Entertainment.Music.Client.Logging;
    using global::Nokia.Entertainment.Music.Client.Models.Application;
    using global::Nokia.Entertainment.Music.Client.Models.Errors;
    using global::Nokia.Entertainment.Music.Client.Views;
    using Windows.ApplicationModel;
    using Windows.ApplicationModel.Activation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    public sealed partial class App : Application
    {
        /// <summary>
        /// Resolved on every access rather than cached, so all handlers share whatever instance
        /// Kernel_ApplicationLoader returns.
        /// </summary>
        private IApplicationLoader ApplicationLoader
        {
            get
            {
                return Kernel_ApplicationLoader.Get();
            }
        }

        /// <summary>
        /// Initializes the singleton application object. This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
            this.InitializeComponent();

            // Handlers are attached in the constructor so that suspend, resume and error events
            // raised before any activation still reach the loader.
            this.Suspending += this.OnSuspending;
            this.Resuming += this.OnResuming;
            this.UnhandledException += this.OnUnhandledException;

            // Initialize the logger
            Logger.LoggerInstance = new FileLogger(LogLevel.All, "Debug");
            // Logged after the logger is assigned, so the version line lands in the new file log.
            Logger.Info(this, "Nokia Music v{0}", new VersionModel().PackageVersion);
        }

        /// <summary>
        /// Invoked when the application is launched normally by the end user. Other entry points
        /// will be used such as when the application is launched to open a specific file.
        /// </summary>
        /// <param name="args">Details about the launch request and process.</param>
        protected async override void OnLaunched(LaunchActivatedEventArgs args)
        {
            await this.LaunchCore(args);
        }

        /// <summary>
        /// Handles activation for opening a file.
        /// </summary>
        /// <param name="args">Details about the activation request.</param>
        protected async override void OnFileActivated(FileActivatedEventArgs args)
        {
            await this.LaunchCore(args);
        }

        private async Task LaunchCore(IActivatedEventArgs args)
        {
            // Arguments are stored before either branch so that the splash screen path can still
            // act on this activation once loading completes.
            this.ApplicationLoader.SetLaunchArguments(args);

            // On the first activation the loader has not yet pulled resources from the root frame,
            // so the splash screen is shown and the launch is handled later; later activations go
            // straight to the loader.
            if(!this.ApplicationLoader.PullResourcesFromRootFrameCalled)
            {
                Window.Current.Content = new ExtendedSplashScreen(args.SplashScreen);
            }
            else
            {
                await this.ApplicationLoader.HandleLaunch();
            }
        }

        /// <summary>
        /// Invoked when the application is activated by other means.
        /// </summary>
        /// <param name="args">Details about the activation request.</param>
        protected async override void OnActivated(IActivatedEventArgs args)
        {
            await this.LaunchCore(args);
        }

        protected override async void OnSearchActivated(SearchActivatedEventArgs args)
        {
            await this.LaunchCore(args);
        }

        /// <summary>
        /// Invoked when application execution is being suspended.  Application state is saved
        /// without knowing whether the application will be terminated or resumed with the contents
        /// of memory still intact.
        /// </summary>
        /// <param name="sender">The source of the suspend request.</param>
        /// <param name="e">Details about the suspend request.</param>
        private async void OnSuspending(object sender, SuspendingEventArgs e)
        {
            // The deferral keeps the process from being suspended until the loader's asynchronous
            // save finishes; completing it before the await would let suspension cut the save
            // short.
            var deferral = e.SuspendingOperation.GetDeferral();

            await this.ApplicationLoader.SuspendAsync(e);

            deferral.Complete();
        }

        private void OnResuming(object sender, object e)
        {
            this.ApplicationLoader.Resume();
        }

        private async void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Marking the error handled before the first await matters, because the runtime reads
            // Handled when this handler returns synchronously, and left unset the app would
            // terminate.
            e.Handled = true;

            await this.ApplicationLoader.UnhandledExceptionAsync(e);
        }
    }
}
