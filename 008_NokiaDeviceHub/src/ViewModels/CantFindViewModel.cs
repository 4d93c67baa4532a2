/*
 * Backs a page that lets the user switch the Bluetooth radio, opens the Wi-Fi settings through a
 * command, and shows an NFC panel only when the device supports NFC. On navigation the radio state
 * is read once, and only after that read is the radio state event subscribed; it is unsubscribed
 * when the page is left. BtToggleOn and BtToggleOff call the service, change the label at once and
 * disable the toggle. The radio event then re-reads the state on the UI dispatcher, syncs the
 * checked flag and label, and re-enables the toggle. The private bluetoothRadioState field is this
 * view model's own record of the radio and gates both toggle methods.
 */
using Nokia.DeviceHub.L10n.Resx;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Wrappers;
using Nokia_DeviceHub_AppRpcServer;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.ViewModels
{
    public class CantFindViewModel : BaseViewModel
    {
        private INfcSupportInfo nfcSupportInfo;
        private ILauncher launcher;
        private PageUtils pageUtils;
        private IDeviceHubService deviceHubService;
        /// <summary>
        /// Last known radio state as seen here. It is set on load, by toggle requests and by radio
        /// events, and BtToggleOn and BtToggleOff read it to ignore requests that match it.
        /// </summary>
        private bool bluetoothRadioState;
        private bool bluetoothToggleState;
        private bool bluetoothIsChecked;
        private string bluetoothToggleContent;

        public CantFindViewModel(PageUtils inPageUtils, INfcSupportInfo inNfcSupportInfo, ILauncher inLauncher, IDeviceHubService inDeviceHubService)
        {
            this.pageUtils = inPageUtils;
            this.nfcSupportInfo = inNfcSupportInfo;
            this.launcher = inLauncher;
            this.deviceHubService = inDeviceHubService;
            WiFiSettings = new DelegateCommand(LaunchWiFiSettings);
        }

        public bool BtIsChecked
        {
            get
            {
                return this.bluetoothIsChecked;
            }

            set
            {
                // The label follows the checked flag only when SetProperty reports a change.
                if (this.SetProperty(ref this.bluetoothIsChecked, value, "BtIsChecked"))
                {
                    this.UpdateBtString(this.bluetoothIsChecked);
                }
            }
        }

        /// <summary>
        /// False while a radio switch is pending. The radio state event sets it back to true once
        /// the radio reports on, off or unknown.
        /// </summary>
        public bool BtToggleState
        {
            get
            {
                return this.bluetoothToggleState;
            }

            set
            {
                this.SetProperty(ref this.bluetoothToggleState, value, "BtToggleState");
            }
        }

        public string BtToggleContent
        {
            get
            {
                return this.bluetoothToggleContent;
            }

            set
            {
                this.SetProperty(ref this.bluetoothToggleContent, value, "BtToggleContent");
            }
        }

        /// <summary>
        /// Read from the NFC support info on each get; no change notification is raised for it
        /// here.
        /// </summary>
        public bool NfcPanelVisible
        {
            get
            {
                return this.nfcSupportInfo.IsNfcSupported;
            }
        }

        public ICommand WiFiSettings { get; private set; }

        public override void OnNavigatedFrom()
        {
            deviceHubService.BluetoothService.BluetoothRadioStateChangedEvent -= BluetoothService_BluetoothRadioStateChangedEvent;
            base.OnNavigatedFrom();
        }

        public override async void OnNavigatedTo(Uri uri, NavigationMode navigationMode, IDictionary<string, string> queryString)
        {
            base.OnNavigatedTo(uri, navigationMode, queryString);
            // The label is set from the current checked flag, and the toggle enabled, before the
            // async radio read completes.
            UpdateBtString(this.BtIsChecked);
            this.BtToggleState = true;
            await GetBluetoothRadioState();
            // The handler is attached only after the initial read finishes, and OnNavigatedFrom
            // removes it.
            deviceHubService.BluetoothService.BluetoothRadioStateChangedEvent += BluetoothService_BluetoothRadioStateChangedEvent;
        }

        public void BluetoothService_BluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            // Bound properties are changed inside a dispatcher call, which keeps them on the UI
            // thread.
            pageUtils.Dispatcher.BeginInvoke(delegate
            {
                if (e.State == RADIO_STATE.RADIO_STATE_OFF)
                {
                    // Records the radio as off and re-enables the toggle so it can be switched on.
                    this.bluetoothRadioState = false;
                    UpdateBtString(false);
                    this.BtIsChecked = false;
                    this.BtToggleState = true;
                }
                else if (e.State == RADIO_STATE.RADIO_STATE_ON || e.State == RADIO_STATE.RADIO_STATE_UNKNOWN)
                {
                    this.bluetoothRadioState = deviceHubService.BluetoothService.IsBluetoothEnabled;
                    UpdateBtString(this.bluetoothRadioState);
                    this.BtIsChecked = this.bluetoothRadioState;
                    BtToggleState = true;
                }
            });
        }

        public void BtToggleOn()
        {
            // Acts only when the radio is recorded as off, so repeated taps while a switch is
            // pending do nothing. The label and recorded state change before the radio confirms,
            // and the toggle stays disabled until the radio event re-enables it.
            if (this.bluetoothRadioState == false)
            {
                deviceHubService.EnableBluetoothRadio(true);
                UpdateBtString(true);
                this.bluetoothRadioState = true;
                BtToggleState = false;
            }
        }

        public void BtToggleOff()
        {
            // Mirror of BtToggleOn: acts only when the radio is recorded as on.
            if (this.bluetoothRadioState == true)
            {
                deviceHubService.EnableBluetoothRadio(false);
                UpdateBtString(false);
                this.bluetoothRadioState = false;
                BtToggleState = false;
            }
        }

        /// <summary>
        /// Picks the localized on or off label. BtIsChecked, the radio handler and both toggle
        /// methods all set the text through here.
        /// </summary>
        private void UpdateBtString(bool bluetoothStatus)
        {
            if (bluetoothStatus == true)
            {
                this.BtToggleContent = AppResources.NLNokiaDeviceHubBluetoothOnToggleText;
            }
            else
            {
                this.BtToggleContent = AppResources.NLNokiaDeviceHubBluetoothOffToggleText;
            }
        }

        private void BluetoothStatusChanged(object sender, BluetoothStatusChangedEventArgs e)
        {
            this.BtIsChecked = e.IsBluetoothEnabled;
        }

        private void LaunchWiFiSettings()
        {
            // The ms-settings-wifi URI scheme opens the system Wi-Fi settings; the launch task is
            // not awaited.
            launcher.LaunchUriAsync(new Uri("ms-settings-wifi:"));
        }

        /// <summary>
        /// Stores the service's answer as the recorded state and passes it through BtIsChecked,
        /// which updates the label when the value differs.
        /// </summary>
        private async Task GetBluetoothRadioState()
        {
            this.bluetoothRadioState = await deviceHubService.IsBluetoothEnabled();
            this.BtIsChecked = this.bluetoothRadioState;
        }
    }
}
