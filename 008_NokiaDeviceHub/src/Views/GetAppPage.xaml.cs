namespace Nokia.DeviceHub.Views
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Navigation;
    using Microsoft.Phone.Controls;
    using Nokia.DeviceHub;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Utils;
    using Nokia.DeviceHub.ViewModels;
    using Nokia.DeviceHub.Wrappers;
    
    /// <summary>
	/// Page that is reposnsible for showing GetApp UI
    /// </summary>
    public partial class GetAppPage : BasePage
    {
        private GetAppViewModel gavm;
        private IMarketplaceLauncher marketplaceLauncher;        
        private IAppTerminator appTerminator;
        
        /// <summary>
        /// Constructs new instance of the GetApp page
        /// </summary>
        public GetAppPage()
        {
            // Both helpers are built before the view model, and the same terminator goes to the
            // view model, so page and view model close the app the same way.
            this.marketplaceLauncher = new MarketplaceLauncher(((App)Application.Current).Analytics);
           
            this.appTerminator = new DHAppTerminator();
            
            this.gavm = new GetAppViewModel(
                ((App)Application.Current).ContentService.ApplicationManager, 
                this.appTerminator, 
                ((App)Application.Current).ContentService.DeviceConfigurationProvider);

            InitializeComponent();
            this.LayoutRoot.FlowDirection = ((App)Application.Current).Flow;
        }

        /// <summary>
        /// Handles the navigation to event for the page
        /// </summary>
        /// <param name="e">Event context</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // needs to be called before accessing any query params
            base.OnNavigatedTo(e);

            // The view model reads the query string here. LaunchGetAppMsg and DedicatedApp are
            // only meaningful after this call.
            gavm.OnNavigatedTo(e.Uri, e.NavigationMode, this.NavigationContext.QueryString);

            // The prompt is shown only when the view model asks for it and has found an app to
            // offer.
            if (gavm.LaunchGetAppMsg && gavm.DedicatedApp != null)
            {               
                LaunchGetAppMsgBox(gavm.MessageBoxMessage, gavm.DedicatedApp);
            }
        }

        /// <summary>
        /// Handles the navigation from event for the page
        /// </summary>
        /// <param name="e">Event context</param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            gavm.OnNavigatedFrom();
        }

        /// <summary>
        /// Method to launch GetApp MsgBox using values passed in queryparams.
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="app">Marketplace app</param>
        private void LaunchGetAppMsgBox(string msg, IMarketplaceApplication app)
        {
            var msgBox = new CustomMessageBox
                {
                    Caption = AppResources.NLNokiaDeviceHubGetAppDialogTitleText,
                    Message = msg,
                    RightButtonContent = AppResources.NLNokiaDeviceHubIgnoreButtonText,
                    LeftButtonContent = AppResources.NLNokiaDeviceHubGetAppButtonText
                };

            // Flow direction and language come from resource strings. If either fails to parse,
            // the box keeps its defaults instead of failing the page.
            try
            {
                msgBox.FlowDirection = (FlowDirection)Enum.Parse(typeof(FlowDirection), AppResources.ResourceFlowDirection);
                msgBox.Language = XmlLanguage.GetLanguage(AppResources.ResourceLanguage);    
            }
            catch
            {
            }
            
            msgBox.Dismissed += (sender, e) =>
            {
                // Only the Get app button opens the store. Ignore or any other result leaves this
                // page.
                if (e.Result == CustomMessageBoxResult.LeftButton)
                {
                    if (app != null)
                    {
                        marketplaceLauncher.ShowInMarketplace(app);
                    }
                }
                else
                {
                    GoBackOrTerminate();
                }
            };
            
            msgBox.Show();
        }

        /// <summary>
        /// Helper method to go back to break out of this page.
        /// </summary>
        private void GoBackOrTerminate()
        {
            // With no earlier page in the journal, the app is closed instead.
            if (this.NavigationService.CanGoBack)
            {
                this.NavigationService.GoBack();
            }
            else
            {
                this.appTerminator.Terminate();
            }
        }
    }
}
