using System;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.Factory;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Wrappers;
using INavigationService = Nokia.DeviceHub.Wrappers.INavigationService;
using System.Windows.Threading;
using Nokia.DeviceHub.BackgroundTask;
using Nokia_DeviceHub_ServiceWinPRT;
using SmartDispatcher = System.Windows.Threading.SmartDispatcher;


namespace Nokia.DeviceHub
{
    public partial class App : Application, IAppState
    {
        #region Variables

        /// <summary>
        /// Container and key written by SetCultureForBackgroundTasks; anything reading the stored
        /// language must use these same names.
        /// </summary>
        private const string SettingsContainerName = "DeviceHubBackgroundTaskSettings";
        private const string ResourceLanguageKey = "ResourceLanguage";
        private bool phoneApplicationInitialized;
        private Guid guid;
        private string version;
        private IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
        private DeviceHubServiceWinPRT helper = new DeviceHubServiceWinPRT();
        private LaunchUriMapper uriMapper;

        #endregion

        #region Constructor

        public App()
        {
            // Hooked before InitializeComponent so exceptions raised while loading the XAML
            // already reach the handler.
            this.UnhandledException += this.Application_UnhandledException;
            this.InitializeComponent();

            // Must run before InitializeLanguage and before the factory is built, because both use
            // App.RootFrame and RootFrame is created here.
            this.InitializePhoneApplication();
            this.InitializeLanguage();

            // Debug-only aids. Idle detection is turned off so the screen does not lock during a
            // debug session.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

            SmartDispatcher.Initialize(Deployment.Current.Dispatcher);

            //extract product ID and app version from WPManifest
            guid = new Guid(XElement.Load("WMAppManifest.xml").Descendants("App").Select(manifest => manifest).SingleOrDefault().Attribute("ProductID").Value);
            // Like the ProductID lookup, this needs exactly one App element in WMAppManifest.xml.
            // With none, SingleOrDefault returns null and the attribute access throws; with
            // several, SingleOrDefault throws. Both values are saved in Application_Deactivated.
            version = XElement.Load("WMAppManifest.xml").Descendants("App").Select(manifest => manifest).SingleOrDefault().Attribute("Version").Value;

            // The factory gets page navigation over RootFrame, so it has to come after
            // InitializePhoneApplication.
            this.ComponentFactory = FactoryBase.GetFactory(this.guid, new PageNavigation(App.RootFrame), this.version, this);
            this.Analytics = this.ComponentFactory.Analytics();

            // Initialize the DeviceType icons
            DeviceTypeIcon.LoadIcons(Enum.GetValues(typeof(DeviceType)), Current.Resources);

            // Initialize the DeviceHubStatus names
            DeviceStatusNames.LoadStatusNames();
            DeviceCategoryStrings.LoadDeviceCategoryStrings();
            
            this.ContentService = new ContentService(this.ComponentFactory);
            // True when no UseLocation value has been stored yet, whether it is missing or empty.
            bool enableLocationUpgrade = string.IsNullOrEmpty(this.ContentService.DataStorage.LoadKey("UseLocation"));
            
            // Assigned to RootFrame inside the constructor, before the first navigation, so the
            // launch URI also goes through the mapper.
            this.uriMapper = new LaunchUriMapper(
                this.ContentService.DeviceManager,
                this.ContentService,
                new UriHelper(),
                this.ContentService.DeviceConfigurationProvider,
                this.ContentService.ShellTileManager,
                enableLocationUpgrade);
            App.RootFrame.UriMapper = this.uriMapper;
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public static PhoneApplicationFrame RootFrame { get; private set; }
        
        /// <summary>
        /// Gets the Navigator.
        /// </summary>
        /// <value>
        /// The Navigator
        /// </value>
        public INavigator Navigator { get; private set; }

        /// <summary>
        /// Get the Content Service object.
        /// </summary>
        public ContentService ContentService { get; private set; }

        /// <summary>
        /// Gets the analytics interface.
        /// </summary>
        /// <value>The analytics interface.</value>
        public IDeviceHubAnalyticsAdmin Analytics { get; private set; }

        public FlowDirection Flow
        {
            get
            {
                // Enum.Parse throws unless the localized resource string names a FlowDirection
                // member, for example LeftToRight or RightToLeft.
                return (FlowDirection)Enum.Parse(typeof(FlowDirection), AppResources.ResourceFlowDirection);
            }   
        }

        private IFactory ComponentFactory { get; set; }

        /// <summary>
        /// Set only in Application_Launching. Load runs it at most once.
        /// </summary>
        private Action AppEssentialsLoad { get; set; }

        /// <summary>
        /// Loads all the expensive content, that is pending to be loaded
        /// </summary>
        public void Load()
        {
            // Skipped while the launch URI is a forward launch, so a later call can still run it.
            // It is cleared after the first run, so repeated calls do nothing. The delegate is an
            // async lambda stored as an Action, so it returns at its first await. LoadTheRest and
            // UpdateServiceConfig therefore finish after Load has returned.
            if (AppEssentialsLoad != null && !this.uriMapper.IsForwardLaunchUri)
            {
                AppEssentialsLoad();
                AppEssentialsLoad = null;
            }
        }

        /// <summary>
        /// Gets the current foreground/background state of the application.
        /// </summary>
        public AppState ApplicationState { get; private set; }

        #endregion

        #region Event Handlers

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            this.ApplicationState = AppState.Foreground;
            //We switch to the thread for Essentials content, do not wait for Rest to Load
            this.ContentService.LoadInitial();
            // At launch only LoadInitial runs; the rest waits for Load. UpdateServiceConfig runs
            // only after LoadTheRest completes.
            AppEssentialsLoad = async () =>
                                {
                                    SetCultureForBackgroundTasks();
                                    
                                    var backgroundTaskInstaller = new TaskInstaller();
                                    backgroundTaskInstaller.Install();

                                    this.Analytics.Initialize(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                                    await this.ContentService.LoadTheRest();
                                    this.UpdateServiceConfig();
                                };
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            this.ApplicationState = AppState.Foreground;
            
            SetCultureForBackgroundTasks();
            this.Navigator.Activated(sender, e);
            
            // The instance was tombstoned. Factory, analytics and content are rebuilt from the
            // product ID and version that Application_Deactivated saved in State. Unlike launch,
            // nothing is deferred to Load, and LoadTheRest is not awaited, so Activated returns
            // before it finishes.
            if (e.IsApplicationInstancePreserved == false)
            {
                guid = (Guid)PhoneApplicationService.Current.State["guid"];
                version = PhoneApplicationService.Current.State["version"] as string;
                
                this.ComponentFactory = FactoryBase.GetFactory(this.guid, new PageNavigation(App.RootFrame), this.version, this);
                this.Analytics = this.ComponentFactory.Analytics();
                this.ContentService = new ContentService(this.ComponentFactory);
                
                this.Analytics.Initialize(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                this.ContentService.LoadInitial();
                this.ContentService.LoadTheRest();
                return;
            }

            // Preserved instance: existing services are kept and only refreshed.
            this.Analytics.HandleAppActivated(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            this.ContentService.RefreshContent();
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            this.ApplicationState = AppState.Background;
            this.Navigator.Deactivated(sender, e);
            this.ContentService.UnloadContent();
            this.Analytics.HandleAppDeactivated();
            // Any app download in progress is cancelled whenever the app leaves the foreground.
            this.ContentService.ApplicationManager.CancelApplicationDownload();
            
            // Save Guid and version for next Activation of app.
            PhoneApplicationService.Current.State["guid"] = guid;
            PhoneApplicationService.Current.State["version"] = version;
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            this.ApplicationState = AppState.Background;
            this.Navigator.Closing(sender, e);
            this.ContentService.UnloadContent();
            this.Analytics.HandleAppClosing();
            // Dispose only on closing; a deactivated instance may resume with the same
            // ContentService.
            this.ContentService.Dispose();
        }


        //Sets the culture for the Background Agents
        private void SetCultureForBackgroundTasks()
        {
            // Runs at launch (via Load) and on every activation, so the stored value follows the
            // current resource language. Any failure is swallowed and leaves the previous value in
            // place.
            try
            {
                var localSettings = Windows.Storage.ApplicationData.Current.LocalSettings;
                // Always opens the container if it exists and creates it otherwise.
                var backgroundSettings = localSettings.CreateContainer(SettingsContainerName, Windows.Storage.ApplicationDataCreateDisposition.Always);

                if (backgroundSettings.Values.ContainsKey(ResourceLanguageKey))
                {
                    backgroundSettings.Values[ResourceLanguageKey] =
                        AppResources.ResourceLanguage;
                }
                else
                {
                    backgroundSettings.Values.Add(ResourceLanguageKey,
                        AppResources.ResourceLanguage);
                }
            }
            catch
            {
            }
        }


        private void UpdateServiceConfig()
        {
            // Queued on the UI dispatcher because this may show a modal message box.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    Tracer.Trace("Called from  App");
                    ComponentFactory.UpdateManager().UpdateServiceConfig();
                    // The dialog offers only an OK button. Reboot is requested only when the
                    // result is OK, but the app terminates whatever the result.
                    if (ComponentFactory.UpdateManager().NeedToReboot())
                    {
                        var result = new AppSWNotifications(new DHMessageBox())
                                .LaunchRestartPhoneUpdateNotification();

                        if (result == MessageBoxResult.OK)
                        {
                            ComponentFactory.UpdateManager().Reboot();
                        }

                        Application.Current.Terminate();
                    }
                });
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Unloads the service and stops discovery before breaking into the debugger. e.Handled
            // is never set, so the exception still takes its default course.
            this.CleanUpRPCInterface();

            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        private void CleanUpRPCInterface()
        {
            (Application.Current as App).ContentService.DeviceHubService.Unload();
            (Application.Current as App).ContentService.DiscoveryControl.Stop();
        }

        #endregion

        #region Phone application initialization

        // Avoid double-initialization
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            App.RootFrame = new TransitionFrame();
            // Resume navigation state is kept in the application IsolatedStorageSettings.
            this.Navigator = new ResumeNavigationHandler(new DHIsolatedStorageSettings(this.settings), new DHRootFrame(App.RootFrame));
            // RootVisual is assigned on the first Navigated event, after which this handler
            // removes itself.
            App.RootFrame.Navigated += this.CompleteInitializePhoneApplication;

            // Handle navigation failures
            App.RootFrame.NavigationFailed += this.RootFrame_NavigationFailed;


            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (this.RootVisual != RootFrame)
                this.RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            App.RootFrame.Navigated -= this.CompleteInitializePhoneApplication;
        }


        // Initialize the app's current Resource Language.
        private void InitializeLanguage()
        {
            try
            {
                App.RootFrame.Language = XmlLanguage.GetLanguage(AppResources.ResourceLanguage);
            }
            catch
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }

                // Rethrown, so an invalid ResourceLanguage makes App construction fail.
                throw;
            }
        }

        #endregion
    }
}
