/*
 * Backs pages that pair with or connect to Bluetooth devices. While its page is shown, it
 * registers itself as the pairing and connection callback and turns those callbacks into
 * notifications and a busy flag. PairOrConnect starts an operation and sets the flag, and the
 * outcome arrives later through DevicePaired or Finished, which clear it. PIN requests are matched
 * to a device by MAC address using the Devices and NearbyDevices lists and shown as notifications.
 * Dismissing a notification accepts the pairing with the entered PIN, retries or cancels. Derived
 * classes react through the virtual hooks for pairing success, dismissal and busy changes.
 */
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.ContentProviders;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.ViewModels
{
    public class PairingConnectingViewModel : BaseViewModel, IDevicePairedCallback, IDeviceConnectionCallback
    {
        /// <summary>
        /// Backing field for IsPairingOrConnecting. Every write in this class goes through the
        /// property, so the busy hook sees each change.
        /// </summary>
        private bool isPairingOrConnecting;

        private ILogger logger;
        private PageUtils pageUtils;

        private IBluetoothConnection bluetoothConnection;
        private IBluetoothDevicePairing bluetoothDevicePairing;
        private IBluetoothPairingNotifications bluetoothPairingNotifications;
        private PinCodeEntryControlViewModel pinCodeEntryControlViewModel;

        /// <summary>
        /// Result of PairOrConnect. The Started values mean an operation is under way and its
        /// outcome comes through the callbacks. The error values mean the service refused at once.
        /// CancelledPreviousOperation means a pending pairing was cancelled and nothing new was
        /// started. Every path replaces None.
        /// </summary>
        public enum PairConnectStatus
        {
            None,
            StartedPairing,
            PairingError,
            StartedConnecting,
            ConnectionError,
            CancelledPreviousOperation
        }

        public PairingConnectingViewModel(ILogger logger, PageUtils utils, PinCodeEntryControlViewModel inPinCodeEntryControlViewModel,
            IBluetoothConnection inBluetoothConnection, IBluetoothDevicePairing inBluetoothDevicePairing, IBluetoothPairingNotifications inBluetoothPairingNotifications)
        {
            this.logger = logger;
            this.bluetoothConnection = inBluetoothConnection;
            this.pageUtils = utils;
            this.bluetoothDevicePairing = inBluetoothDevicePairing;
            this.pinCodeEntryControlViewModel = inPinCodeEntryControlViewModel;
            this.bluetoothPairingNotifications = inBluetoothPairingNotifications;
        }

        /// <summary>
        /// Nothing in this class assigns Devices or NearbyDevices; while either is null,
        /// GetActiveDevice can match only the connecting device.
        /// </summary>
        public ObservableCollection<IDevice> Devices { get; protected set; }

        public ObservableCollection<IDevice> NearbyDevices { get; protected set; }

        public bool IsPairingOrConnecting
        {
            get
            {
                return this.isPairingOrConnecting;
            }

            set
            {
                // Only a real change reaches OnBluetoothBusyChanged, so the several paths that set
                // false twice in a row call the hook once.
                if (this.isPairingOrConnecting != value)
                {
                    this.isPairingOrConnecting = value;
                    OnBluetoothBusyChanged(this.isPairingOrConnecting);
                }
            }
        }

        public PinCodeEntryControlViewModel PopupViewModel
        {
            get { return pinCodeEntryControlViewModel; }
        }

        public override void OnNavigatedTo(System.Uri uri, NavigationMode navigationMode, IDictionary<string, string> queryString)
        {
            this.bluetoothPairingNotifications.Dismissed += BluetoothPairingNotificationDismissed;
            bluetoothDevicePairing.SetPairingCallback(this);
            bluetoothConnection.SetCallback(this);

            this.pinCodeEntryControlViewModel.PropertyChanged += PopupViewModelPropertyChanged;
            // Hidden after the property handler is attached, so any resulting change notification
            // also reaches the application bar.
            this.pinCodeEntryControlViewModel.IsShowPinEntryVisible = false;
            // Starts busy if the services are already pairing or connecting, for example when the
            // page is shown again mid-operation.
            this.IsPairingOrConnecting = bluetoothDevicePairing.IsPairing || bluetoothConnection.Status == ConnectionStateType.Connecting;
        }

        public override void OnNavigatedFrom()
        {
            this.bluetoothPairingNotifications.Dismissed -= BluetoothPairingNotificationDismissed;
            this.pinCodeEntryControlViewModel.PropertyChanged -= PopupViewModelPropertyChanged;
            // Clearing busy here fires OnBluetoothBusyChanged(false) if an operation was still
            // marked active; the callbacks are then detached by passing null.
            this.IsPairingOrConnecting = false;

            bluetoothDevicePairing.SetPairingCallback(null);
            bluetoothConnection.SetCallback(null);
        }

        public void PinMatchRequested(string macAddress, string pin)
        {
            // Pairing callbacks do their work on the UI dispatcher because they show notifications
            // and change bound state.
            pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    // If no device matches the MAC address, no notification is shown and the
                    // request is only traced.
                    IDevice device = GetActiveDevice(macAddress);

                    if (device != null)
                    {
                        bluetoothPairingNotifications.LaunchPinConfirmationMatchNotification(pin, device);
                    }
                    else
                    {
                        Tracer.Trace("[Error] Device to be PinMatchRequested not found in nearby devices");
                    }
                });
        }

        public void PinCodeRequested(string macAddress)
        {
            pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    IDevice device = GetActiveDevice(macAddress);

                    if (device != null)
                    {
                        // The PIN entry view model passed here is the same one whose
                        // IsShowPinEntryVisible changes hide the application bar.
                        bluetoothPairingNotifications.LaunchPinEntryNotification(device, pinCodeEntryControlViewModel);
                    }
                    else
                    {
                        Tracer.Trace("[Error] Device to be PinCodeRequested not found in nearby devices");
                    }
                });
        }

        public void DevicePaired(string macAddress, PairingStatus status)
        {
            pageUtils.Dispatcher.BeginInvoke(() =>
                {
                    Tracer.Trace("DevicePaired ");
                    IDevice device = GetActiveDevice(macAddress);

                    if (device != null)
                    {
                        // Failure is reported only while busy is still set. A cancel from the
                        // notification clears busy first, so a failure after a user cancel falls
                        // through to the cancelled trace instead of a failure notification.
                        if (status == PairingStatus.Failure && IsPairingOrConnecting)
                        {
                            Tracer.Trace("Device pairing failed " + device.Status);
                            bluetoothPairingNotifications.LaunchPinFailureNotification(device);
                        }
                        else if (status == PairingStatus.Success)
                        {
                            Tracer.Trace("Device paired successfully");
                            OnDevicePaired(device);
                        }
                        else
                        {
                            Tracer.Trace("User cancelled the pairing");
                        }
                    }
                    else
                    {
                        Tracer.Trace("Device to be DevicePaired not found in nearby devices");
                    }

                    // Busy is cleared for every outcome, including an unmatched MAC address.
                    this.IsPairingOrConnecting = false;
                });
        }

        /// <summary>
        /// Hook called only when pairing succeeds for a device that GetActiveDevice found; it does
        /// nothing here.
        /// </summary>
        protected virtual void OnDevicePaired(IDevice device)
        {
        }

        public void BluetoothPairingNotificationDismissed(object sender, PinEntryControlChangedEventArgs e)
        {
            Tracer.Trace("BluetoothPairingNotificationDismissed " + e.Device.FriendlyName);

            if (e.Result == PinEntryControlChangedEventArgs.QueryResultType.Accepted)
            {
                // Passes the Accepted value as an integer together with the PIN the user typed.
                bluetoothDevicePairing.AcceptPairing((int)PinEntryControlChangedEventArgs.QueryResultType.Accepted, e.PinCodeValue);
            }
            else if (e.Result == PinEntryControlChangedEventArgs.QueryResultType.TryAgain)
            {
                // Starts a fresh attempt. The task is not awaited, so its status is ignored and
                // the outcome comes through the callbacks. If a pairing is still pending, this
                // call only cancels it.
                PairOrConnect(e.Device);
            }
            else
            {
                // Any other result cancels. Busy is cleared before CancelPairing, and DevicePaired
                // uses that to tell a user cancel from a failure.
                this.IsPairingOrConnecting = false;
                bluetoothDevicePairing.CancelPairing();
            }

            // Whatever the result, the PIN entry is hidden, which lets the application bar show
            // again, and the hook is told the result last.
            this.pinCodeEntryControlViewModel.IsShowPinEntryVisible = false;

            OnBluetoothNotificationDismissed(e.Result, e.Device);
        }

        protected virtual void OnBluetoothNotificationDismissed(PinEntryControlChangedEventArgs.QueryResultType result, IDevice device)
        {
        }

        protected virtual void OnBluetoothBusyChanged(bool busy)
        {
        }

        public void Finished(ConnectionStatusType status, IDevice device)
        {
            // Ends a connection attempt: busy is cleared for every status, and only Fail shows the
            // failure notification for the device.
            this.IsPairingOrConnecting = false;

            if (status == ConnectionStatusType.Fail)
            {
                bluetoothPairingNotifications.LaunchPinFailureNotification(device);
            }
        }

        protected bool Disconnect(IDevice device)
        {
            // A pending pairing is cancelled before disconnecting; the trace names the connecting
            // device when there is one.
            if (bluetoothDevicePairing.IsPairing)
            {
                if (bluetoothConnection.ConnectingDevice != null)
                {
                    Tracer.Trace("Disconnect: cancelling pairing " + bluetoothConnection.ConnectingDevice.FriendlyName);
                }
                else
                {
                    Tracer.Trace("Disconnect: no active device");
                }

                bluetoothDevicePairing.CancelPairing();
            }

            // Returns whatever the connection service reports for the disconnect.
            return bluetoothConnection.Disconnect(device);
        }

        protected async Task<PairConnectStatus> PairOrConnect(IDevice device)
        {
            PairConnectStatus status = PairConnectStatus.None;

            // A pending pairing is cancelled instead of starting another. Calling this twice
            // during pairing therefore cancels the first attempt and starts no second one.
            if (bluetoothDevicePairing.IsPairing)
            {
                Tracer.Trace("Cancelling active pairing");
                bluetoothDevicePairing.CancelPairing();
                status = PairConnectStatus.CancelledPreviousOperation;
            }
            else
            {
                // Busy is set before the await, so it is already true while the pairing check
                // runs.
                this.IsPairingOrConnecting = true;

                // Asks the service whether this device still needs pairing: if so it is paired,
                // otherwise it is connected directly.
                bool pairingRequired = await bluetoothDevicePairing.PairingRequired(device);

                if (pairingRequired)
                {
                    // A false return means the attempt did not start, so busy is reset here and an
                    // error status is returned.
                    if (bluetoothDevicePairing.PairDevice(device) == false)
                    {
                        Tracer.Trace("Pairing attempt failed: device " + device.FriendlyName);
                        this.IsPairingOrConnecting = false;
                        status = PairConnectStatus.PairingError;
                    }
                    else
                    {
                        status = PairConnectStatus.StartedPairing;
                    }
                }
                else
                {
                    if (bluetoothConnection.Connect(device) == false)
                    {
                        Tracer.Trace("Connection attempt failed: device " + device.FriendlyName);
                        this.IsPairingOrConnecting = false;
                        status = PairConnectStatus.ConnectionError;
                    }
                    else
                    {
                        status = PairConnectStatus.StartedConnecting;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Lookup order: the device currently connecting, then NearbyDevices, then Devices, each
        /// matched by HasEndPointReference on the MAC address. The first match wins. The result is
        /// null if nothing matches, or if the connecting device does not match and either list is
        /// null.
        /// </summary>
        private IDevice GetActiveDevice(string macAddress)
        {
            IDevice activeDevice = null;

            if (bluetoothConnection.ConnectingDevice != null && bluetoothConnection.ConnectingDevice.HasEndPointReference(macAddress) == true)
            {
                activeDevice = bluetoothConnection.ConnectingDevice;
                Tracer.Trace("GetActiveDevice: activedevice " + activeDevice.FriendlyName);
            }
            else if (this.Devices != null && this.NearbyDevices != null)
            {
                activeDevice = this.NearbyDevices.Where(d => d.HasEndPointReference(macAddress)).FirstOrDefault();

                if (activeDevice == null)
                {
                    activeDevice = this.Devices.Where(d => d.HasEndPointReference(macAddress)).FirstOrDefault();

                    if (activeDevice != null)
                    {
                        Tracer.Trace("GetActiveDevice: nearby " + activeDevice.FriendlyName);
                    }
                }
                else
                {
                    Tracer.Trace("GetActiveDevice: nearby " + activeDevice.FriendlyName);
                }
            }

            return activeDevice;
        }

        private void PopupViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsShowPinEntryVisible")
            {
                // The application bar is hidden while PIN entry is shown and returns when it is
                // hidden.
                this.pageUtils.ApplicationBar.IsVisible = !this.pinCodeEntryControlViewModel.IsShowPinEntryVisible;
            }
        }
    }
}
