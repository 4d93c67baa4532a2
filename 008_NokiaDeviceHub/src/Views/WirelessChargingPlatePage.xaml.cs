/*
 * Code-behind for the wireless charging plate details page. Each arrival on the page builds a
 * model (DemoModel when _isDemoMode is set, Model otherwise) and a WirelessChargingPlateViewModel
 * whose three child view models share that model. It hands these to OverviewControl,
 * NotificationPicker and SettingsControl, then starts model initialization. Leaving the page
 * disposes the controls and the view model. The application bar is built once in the constructor
 * and follows the view model's IsInitializing and IsSelectingNotifierApplication changes; its
 * actions rename, remove or pin the selected device, or open a help page.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.AppBLEDevices;
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Models.AccessWrappers;
using Nokia.DeviceHub.Models.Implementation;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Views.Utils;
using Nokia.DeviceHub.WirelessChargingPlate;
using Nokia.DeviceHub.WirelessChargingPlate.ApplicationBar;
using Nokia.DeviceHub.WirelessChargingPlate.Models;
using Nokia.DeviceHub.WirelessChargingPlate.ViewModels;
using Nokia.DeviceHub.Wrappers;
using Nokia_DeviceHub_ServiceWinPRT;

namespace Nokia.DeviceHub.Views
{
    public partial class WirelessChargingPlatePage : PhoneApplicationPage
    {
        private readonly App _app;

        /// <summary>
        /// Created once in the constructor and kept across navigations, unlike _model and
        /// _viewModel, which are rebuilt on every arrival.
        /// </summary>
        private DetailsPageApplicationBar _applicationBar;
        private IModel _model;
        private WirelessChargingPlateViewModel _viewModel;

        private bool _isDemoMode;

        public WirelessChargingPlatePage()
        {
            _app = (App)Application.Current;

            InitializeComponent();
            LayoutRoot.FlowDirection = _app.Flow;
            InitializeApplicationBar();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Runs on every arrival, including a return from another page, and rebuilds the model
            // and view model because OnNavigatedFrom disposed them.
            if (_isDemoMode)
            {
                InitializeViewModelForDemo();
            }
            else
            {
                // When the page is reached from FueLocationPage, the back stack is cleared so that
                // Back does not lead to that page or to the pages before it.
                if (NavigationHelper.IsPreviousPage("/Views/FueLocationPage.xaml"))
                {
                    NavigationHelper.ClearBackStack();
                }
                InitializeViewmodel();
            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // Runs on every navigation away, including a forward navigation to RenameDevicePage.
            // On return, OnNavigatedTo calls Initialize on these controls again with new view
            // models.
            if (NotificationPicker != null)
            {
                NotificationPicker.Dispose();
            }

            if (SettingsControl != null)
            {
                SettingsControl.Dispose();
            }

            if (_viewModel != null)
            {
                // Unsubscribing before disposal stops later property changes from reaching
                // OnViewModelPropertyChanged.
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.Dispose();
                _viewModel = null;
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // While a notifier application is being picked, Back closes the selection and keeps
            // the user on this page.
            if (_viewModel.IsSelectingNotifierApplication)
            {
                e.Cancel = true;
                _viewModel.SelectNotifierApplicationCanceled();
            }

            base.OnBackKeyPress(e);
        }

        /// <summary>
        /// Demo variant. The completion callback of DemoModel only initializes the view model, with
        /// no NotificationAppHandler and no check for app notifications.
        /// </summary>
        private void InitializeViewModelForDemo()
        {
            // Both initializers read the selected device and registry manager from ContentService
            // and build the notification provider from its backing object store.
            IDevice device = _app.ContentService.SelectedDevice;
            GearAccessory gearAccessory = new GearAccessory(device);
            IRegistryManager registryManager = _app.ContentService.RegistryManager;
            String btAddress = gearAccessory.GetBluetoothAddress();
            NotificationDeviceProvider notificationDeviceProvider = new NotificationDeviceProvider(_app.ContentService.BackingObjectStore); 
            NotificationApps notificationApps = new NotificationApps(registryManager, btAddress);
            _model = new DemoModel(notificationDeviceProvider, device)
            {
                InitializationComplete = () =>
                {
                    _viewModel.Initialize();
                }
            };

            _viewModel = 
            new WirelessChargingPlateViewModel(_model) 
            {
                OverviewControlViewModel = new OverviewControlViewModel(_model),
                NotificationPickerViewModel = new NotificationPickerViewModel(_model), 
                SettingsControlViewModel = new SettingsControlViewModel(_model)
            };

            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            _applicationBar.IsEnabled = !_viewModel.IsInitializing;                        
            DataContext = _viewModel;
            OverviewControl.Initialize(_viewModel.OverviewControlViewModel);
            NotificationPicker.Initialize(_viewModel.NotificationPickerViewModel);
            // SettingsControl reports an index and a GUID, which are passed unchanged to
            // SelectNotifierApplication.
            SettingsControl.Initialize(_viewModel.SettingsControlViewModel, (index, guid) =>
                {
                    _viewModel.SelectNotifierApplication(index, guid);
                });
            _model.Initialize();      
        }

        private void InitializeViewmodel()
        {
            IDevice device = _app.ContentService.SelectedDevice;
            GearAccessory gearAccessory = new GearAccessory(device);
            IRegistryManager registryManager = _app.ContentService.RegistryManager;
            String btAddress = gearAccessory.GetBluetoothAddress();
            NotificationDeviceProvider notificationDeviceProvider = new NotificationDeviceProvider(_app.ContentService.BackingObjectStore);

            NotificationApps notificationApps = new NotificationApps(registryManager,btAddress);

            // InitializationComplete reads _viewModel, so _model.Initialize() is called below only
            // after the view model and controls are wired; completion may be reported during that
            // call.
            _model = new Model(notificationDeviceProvider, device)
            {
                NotificationAppHandler = notificationApps,
                InitializationComplete = () =>
                {
                    // With application notifications enabled, NotificationApps initializes first.
                    // On success it calls _viewModel.Initialize, and its dialog-button callback
                    // navigates back instead.
                    if (_model.IsApplicationNotificationEnabled)
                    {
                        Action onDialogButtonClicked = NavigationHelper.NavigateBack;
                        Action doWorkOnSuccess = _viewModel.Initialize;
                        notificationApps.Initialize(doWorkOnSuccess, onDialogButtonClicked);
                    }
                    else
                    {
                        //Call intilialize  ViewModel if Application Trigger is false.
                        _viewModel.Initialize();
                    }
                    _model = null;
                    
                }
            };
            _viewModel =
                new WirelessChargingPlateViewModel(_model)
                {
                    OverviewControlViewModel = new OverviewControlViewModel(_model),
                    NotificationPickerViewModel = new NotificationPickerViewModel(_model),
                    SettingsControlViewModel = new SettingsControlViewModel(_model)
                };

            _viewModel.PropertyChanged += OnViewModelPropertyChanged;

            // The bar stays disabled while the view model reports IsInitializing;
            // OnViewModelPropertyChanged enables it once that flag changes.
            EnableApplicationBar(!_viewModel.IsInitializing);

            DataContext = _viewModel;

            OverviewControl.Initialize(_viewModel.OverviewControlViewModel);
            NotificationPicker.Initialize(_viewModel.NotificationPickerViewModel);
            SettingsControl.Initialize(_viewModel.SettingsControlViewModel,
                (index, guid) =>
                {
                    _viewModel.SelectNotifierApplication(index, guid);
                   
                });
            _model.Initialize();
        }

        /// <summary>
        /// Keeps the application bar in step with the view model: it is enabled only after
        /// initialization and hidden while a notifier application is being selected.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsInitializing"))
            {
                if (_applicationBar != null)
                {
                    EnableApplicationBar(!_viewModel.IsInitializing);
                }
            }
            else if (e.PropertyName.Equals("IsSelectingNotifierApplication"))
            {
                _applicationBar.IsVisible = !_viewModel.IsSelectingNotifierApplication;
            }  
        }

        /// <summary>
        /// The IsEnabled setter changes every button, so the pin button is switched back off when a
        /// Start tile already exists for the selected device.
        /// </summary>
        private void EnableApplicationBar(bool isEnabled)
        {
            _applicationBar.IsEnabled = isEnabled;
            if (_app.ContentService.ShellTileManager.TileExistsFor(_app.ContentService.SelectedDevice))
            {
                _applicationBar.PinToStartButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Click handlers are attached to the bar's items directly, not through its Action fields.
        /// The pin button starts disabled when the device already has a tile.
        /// </summary>
        private void InitializeApplicationBar()
        {
            _applicationBar = new DetailsPageApplicationBar(this);
            if (_app.ContentService.ShellTileManager.TileExistsFor(_app.ContentService.SelectedDevice))
            {
                _applicationBar.PinToStartButton.IsEnabled = false;
            }

            _applicationBar.RenameMenuItem.Click += (sender, e) => OnRenameClicked();
            _applicationBar.RemoveMenuItem.Click += (sender, e) => OnRemoveClicked();
            _applicationBar.HelpMenuItem.Click += (sender, e) => OnHelpClicked();
            _applicationBar.PinToStartButton.Click += (sender, e) => OnPinToStartClicked();
        }

        private void OnRenameClicked()
        {
            NavigationHelper.NavigateTo("/Views/RenameDevicePage.xaml");
        }

        /// <summary>
        /// Asks for confirmation first. On OK it forgets the device, deletes its Start tile,
        /// refreshes the app tile from the remaining devices, shows the reset instructions and goes
        /// to MainPage. Clearing the back stack afterwards keeps Back from returning to the removed
        /// device's pages.
        /// </summary>
        private void OnRemoveClicked()
        { 
            AppSWNotifications dialogHandler = new AppSWNotifications(new DHMessageBox());
           
            IDevice device = _app.ContentService.SelectedDevice;
            MessageBoxResult result = dialogHandler.LaunchRemoveConfirmationDialog(device.Nickname);
            if( result == MessageBoxResult.OK)
            {
                //Forget this device from Device Hub.
                _app.ContentService.DeviceManager.ForgetDevice(device);
                _app.ContentService.ShellTileManager.DeleteTileIfExistsFor(device);
                _app.ContentService.UpdateTileHelper.UpdateTileForApp(null, _app.ContentService.DeviceManager.Devices); 

                 result = new AppSWNotifications(new DHMessageBox()).LaunchResetInstructionDialog();

                //Navigate to MainPage after forgetting this device.
                NavigationHelper.NavigateTo("/Views/MainPage.xaml");
                NavigationHelper.ClearBackStack();
            }
            
        }

        /// <summary>
        /// Logs a user-activity event tagged with the accessory type, then opens the accessory help
        /// page in the browser.
        /// </summary>
        private void OnHelpClicked()
        {
            IDevice device = _app.ContentService.SelectedDevice;
            GearAccessory gearAccessory = new GearAccessory(device);
            String accessoryType = gearAccessory.GetGearAccessoryType();

            _app.Analytics.LogUserActivity("NokiaCareLinkSelected", new System.Collections.Generic.Dictionary<string, string> { { "DeviceType", accessoryType } });
            var browserTask = new Microsoft.Phone.Tasks.WebBrowserTask
            {
                Uri = new System.Uri("http://help.example/accessories-help/dt-903", UriKind.Absolute)
            };

            browserTask.Show();
        }

        /// <summary>
        /// Creates a tile only when none exists for the selected device, so repeated taps do not
        /// request a second one.
        /// </summary>
        private void OnPinToStartClicked()
        {
            if (!_app.ContentService.ShellTileManager.TileExistsFor(_app.ContentService.SelectedDevice))
            {
                _app.ContentService.ShellTileManager.CreateTileFor(_app.ContentService.SelectedDevice);
            }
        }
       
    }
}
