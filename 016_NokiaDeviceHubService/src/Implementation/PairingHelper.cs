/*
 * Drives Bluetooth pairing through the device hub service and reports progress to a single app
 * callback. An outgoing pairing starts in PairDevice, which sets IsPairing. PIN requests from the
 * service go to the callback, its answer returns through AcceptPairing, and the service's finish
 * event maps the result, clears the flags and calls DevicePaired. Incoming pairings set
 * incomingPairing instead and are declined at once when no callback is set. Radio changes and
 * device state changes can also end a pairing by producing the same finish event.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia_DeviceHub_AppRpcServer;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    public class PairingHelper : IPairingHelper, IDisposable
    {
        /// <summary>
        /// Event source for every handler here; Dispose sets it to null.
        /// </summary>
        private IDeviceHubBluetoothService service;
        /// <summary>
        /// When this is null, outgoing pairing is refused and incoming requests are declined.
        /// </summary>
        private IDevicePairedCallback devicePairedCallback;
        /// <summary>
        /// Addresses seen in the PAIRING state, with at most one entry per address; each is removed
        /// once its device reaches PAIRED or CONNECTED.
        /// </summary>
        private List<ServiceDevice> pairingDevices;
        /// <summary>
        /// True from an incoming PIN request until the next finish. It lets AcceptPairing pass
        /// answers on while IsPairing is false.
        /// </summary>
        private bool incomingPairing;
        /// <summary>
        /// Set by CancelPairing so that the next finish with a non-success result is reported as
        /// Cancelled instead of Failure.
        /// </summary>
        private bool pairingCancelled;

        /// <summary>
        /// Seven service events are subscribed here and Dispose removes the same seven, so any
        /// handler added or removed must change in both places.
        /// </summary>
        public PairingHelper(IDeviceHubBluetoothService service)
        {
            pairingDevices = new List<ServiceDevice>();

            // Store fields
            this.service = service;

            // Subscribe to events
            this.service.BluetoothRadioStateChangedEvent += ServiceBluetoothRadioStateChangedEvent;
            this.service.PairingFinishedEvent += ServicePairingFinished;
            this.service.PairingPinCodeMatchRequiredEvent += ServicePairingPinCodeMatchRequired;
            this.service.PairingPinCodeRequiredEvent += ServicePairingPinCodeRequired;
            this.service.IncomingPairingPinCodeMatchRequiredEvent += ServiceIncomingPairingPinCodeMatchRequiredEvent;
            this.service.IncomingPairingPinCodeRequiredEvent += ServiceIncomingPairingPinCodeRequiredEvent;
            this.service.DeviceStateChangedEvent += ServiceDeviceStateChangedEvent;
        }

        /// <summary>
        /// True only from a PairDevice call that the service accepted until the next finish or
        /// cancel; incoming pairings never set it.
        /// </summary>
        public bool IsPairing { get; private set; }

        /// <summary>
        /// Accept pairing with given pin code
        /// </summary>
        /// <param name="accept">0 to decline, 1 to accept pairing</param>
        /// <param name="pinCode">the pincode to use</param>
        /// <returns>true if pairing was accepted</returns>
        public bool AcceptPairing(int accept, string pinCode)
        {
            // Answers are passed on only while an outgoing or incoming pairing is active;
            // otherwise nothing is sent and the method returns false.
            if (!IsPairing && !incomingPairing)
            {
                Tracer.Trace("AcceptPairing, not pairing...");
                return false;
            }

            try
            {
                service.AcceptPairing(accept, pinCode);
                return true;
            }
            catch (Exception e) { Tracer.Trace("AcceptPairing failed " + e.Message); }

            return false;
        }

        /// <summary>
        /// The callback is stored even when Bluetooth is off, and in that case incoming pairing
        /// registration and discoverability are left as they are.
        /// </summary>
        public void SetCallback(IDevicePairedCallback devicePairedCallback)
        {
            this.devicePairedCallback = devicePairedCallback;

            // Provide incoming pairing notifications only if the application wants them
            // Note that is not intelligent, since its not checking metro app state,
            // but that is not required since based on user experience the Metro app would rarely use this feature
            if (service.IsBluetoothEnabled)
            {
                // Clearing the callback withdraws incoming pairing and hides the device. Both
                // service calls run even if the first one fails.
                if (this.devicePairedCallback == null)
                {
                    int result = service.UnregisterIncomingPairing();
                    int resultSetDiscoverable = service.SetDiscoverable(false);

                    if(result != ServiceDefinitions.SUCCESS || resultSetDiscoverable != ServiceDefinitions.SUCCESS)
                    {
                        Tracer.Trace("Settings device undiscoverable failed: " + result);
                    }
                }
                else
                {
                    int result = service.RegisterForIncomingPairing();
                    int resultSetDiscoverable = service.SetDiscoverable(true);

                    if (result != ServiceDefinitions.SUCCESS || resultSetDiscoverable != ServiceDefinitions.SUCCESS)
                    {
                        Tracer.Trace("Settings device discoverable failed: " + result);
                    }
                }
            }
        }

        /// <summary>
        /// Initiate pairing with the given device
        /// </summary>
        /// <param name="device">device to pair</param>
        /// <returns>true if pairing was started</returns>
        public bool PairDevice(IDevice device)
        {
            // Pairing is refused while another outgoing pairing runs, when no callback can receive
            // the result, and while the radio is off or switching.
            if (IsPairing || this.devicePairedCallback == null || !IsBluetoothReady())
            {
                Tracer.Trace("PairDevice: cannot be started right now");
                return false;
            }

            try
            {
                // Exceptions from wrapping the device or reading its address are caught below, and
                // the method returns false.
                GearAccessory accessory = new GearAccessory(device);

                if (accessory.BluetoothCapability == null)
                {
                    Tracer.Trace("Not Bluetooth device, cannot pair");
                    return false;
                }

                // Start the pairing process
                Tracer.Trace("Start pairing");
                int result = 0;
                if ((result = service.PairDevice(accessory.GetBluetoothAddress())) != ServiceDefinitions.SUCCESS)
                {
                    Tracer.Trace("Initiate pairing failed " + result);
                    return false;
                }

                // Set only after the service returned SUCCESS, so a failed request leaves no
                // pairing state behind.
                IsPairing = true;

                Tracer.Trace("Pairing initiated");

                return true;
            }
            catch (Exception e) { Tracer.Trace("Initiate pairing failed " + e.Message); }

            return false;
        }

        public void CancelPairing()
        {
            Tracer.Trace(">>>>>>>>>>>>>>>>>>>>>>> cancel pairing");
            try
            {
                // If pairing, then cancel it
                if (IsPairing)
                {
                    // Only an outgoing pairing is cancelled. The flag is set first so that the
                    // finish event that follows reports Cancelled, and an accept value of 0
                    // declines the pending request.
                    this.pairingCancelled = true;
                    IsPairing = false;
                    service.AcceptPairing(0, "0000");
                }
            }
            catch (Exception e) { Tracer.Trace("Cancel pairing failed " + e.Message); }

            Tracer.Trace("<<<<<<<<<<<<<<<<<<<<<< cancel pairing");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call reaches the null service, and the empty catch swallows the resulting
        /// exception.
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                try
                {
                    service.PairingFinishedEvent -= ServicePairingFinished;
                    service.PairingPinCodeMatchRequiredEvent -= ServicePairingPinCodeMatchRequired;
                    service.PairingPinCodeRequiredEvent -= ServicePairingPinCodeRequired;
                    service.IncomingPairingPinCodeMatchRequiredEvent -= ServiceIncomingPairingPinCodeMatchRequiredEvent;
                    service.IncomingPairingPinCodeRequiredEvent -= ServiceIncomingPairingPinCodeRequiredEvent;
                    service.BluetoothRadioStateChangedEvent -= ServiceBluetoothRadioStateChangedEvent;
                    service.DeviceStateChangedEvent -= ServiceDeviceStateChangedEvent;
                    service = null;
                    devicePairedCallback = null;
                }
                catch
                { }
            }
        }

        /// <summary>
        /// A radio that is enabled but still changing state counts as not ready.
        /// </summary>
        private bool IsBluetoothReady()
        {
            return this.service.IsBluetoothEnabled && !this.service.IsBluetoothChanging;
        }

        private void ServicePairingFinished(object sender, PairingFinishedEventArgs e)
        {
            Tracer.Trace(">>>>>>>>>>>>>>>>>>>>>>> Pairing finished " + e.Result);

            if (this.devicePairedCallback == null)
            { 
                Tracer.Trace("App callback or device null "); 
            }
            else
            {
                // FAILURE after CancelPairing gives Cancelled, and FAILURE without a cancel gives
                // Failure. SUCCESS always gives Success, even after a cancel.
                PairingStatus result = e.Result ==  PAIRING_RESULT.SUCCESS ?  PairingStatus.Success :
                    pairingCancelled ? PairingStatus.Cancelled : PairingStatus.Failure;
                this.devicePairedCallback.DevicePaired(e.Address, result);	
            }


            // The flags are reset even when no callback exists, so a later pairing does not
            // inherit a stale cancel or incoming flag.
            this.pairingCancelled = false;
            this.incomingPairing = false;

            IsPairing = false;
            Tracer.Trace("<<<<<<<<<<<<<<<<<<<<<<<< Pairing finished " + e.Result);
        }

        /// <summary>
        /// Outgoing PIN requests are dropped when no callback is set; the answer is expected back
        /// through AcceptPairing.
        /// </summary>
        private void ServicePairingPinCodeRequired(object sender, PairingPinCodeRequiredEventArgs e)
        {
            Tracer.Trace("PinCodeRequested for " + e.Address);
            if (this.devicePairedCallback != null)
            {
                this.devicePairedCallback.PinCodeRequested(e.Address);
            }
        }

        private void ServicePairingPinCodeMatchRequired(object sender, PairingPinCodeMatchRequiredEventArgs e)
        {
            Tracer.Trace("PinCodeMatchRequested for " + e.Address);
            if (this.devicePairedCallback != null)
            {
                this.devicePairedCallback.PinMatchRequested(e.Address, e.PinCode);
            }
        }

        /// <summary>
        /// With a callback, the incoming request is flagged and forwarded; without one, it is
        /// declined at once with an accept value of 0.
        /// </summary>
        private void ServiceIncomingPairingPinCodeRequiredEvent(object sender, PairingPinCodeRequiredEventArgs e)
        {
            Tracer.Trace("Incoming PinCodeRequested for " + e.Address);
            if (this.devicePairedCallback != null)
            {
                this.incomingPairing = true;
                this.devicePairedCallback.PinCodeRequested(e.Address);
            }
            else
            {
                service.AcceptPairing(0, "0000");
            }
        }

        /// <summary>
        /// Handled like the incoming PIN request, except that the PIN to compare is forwarded as
        /// well.
        /// </summary>
        private void ServiceIncomingPairingPinCodeMatchRequiredEvent(object sender, PairingPinCodeMatchRequiredEventArgs e)
        {
            Tracer.Trace("Incoming PinCodeMatchRequested for " + e.Address);
            if (this.devicePairedCallback != null)
            {
                this.incomingPairing = true;
                this.devicePairedCallback.PinMatchRequested(e.Address, e.PinCode);
            }
            else
            {
                service.AcceptPairing(0, "0000");
            }
        }

        private void ServiceBluetoothRadioStateChangedEvent(object sender, BluetoothRadioStateChangedEventArgs e)
        {
            // Any radio state other than POWERING_ON during an outgoing pairing ends it as a
            // failure. The event built here has an empty address, which the callback receives
            // unchanged.
            if (IsPairing && e.State != RADIO_STATE.POWERING_ON)
            {
                ServicePairingFinished(this, new PairingFinishedEventArgs(string.Empty, PAIRING_RESULT.FAILURE));
            }
        }

        private void ServiceDeviceStateChangedEvent(object sender, DeviceStateChangedEventArgs e)
        {
            try
            {
                // Repeated PAIRING reports for one address add only one entry.
                if (e.State == DEVICE_STATE.PAIRING && !pairingDevices.Any(d => d.BluetoothAddress == e.Address))
                {
                    pairingDevices.Add(new ServiceDevice { BluetoothAddress = e.Address, Name = e.FriendlyName, ClassOfDevice = e.ClassOfDevice });
                }
                else if ((e.State == DEVICE_STATE.PAIRED || e.State == DEVICE_STATE.CONNECTED) && pairingDevices.Any(d => d.BluetoothAddress == e.Address))
                {
                    // Incoming pairings are finished here as SUCCESS when the tracked device
                    // becomes PAIRED or CONNECTED; outgoing pairings are finished only by the
                    // service's finish event or a radio change.
                    if (incomingPairing)
                    {
                        ServicePairingFinished(this, new PairingFinishedEventArgs(e.Address, PAIRING_RESULT.SUCCESS));
                    }
                    // The entry is removed in both cases, so a later PAIRING report for the same
                    // address is tracked again.
                    pairingDevices.RemoveAll(d => d.BluetoothAddress == e.Address);
                }
            }
            catch { }
        }
    }
}
