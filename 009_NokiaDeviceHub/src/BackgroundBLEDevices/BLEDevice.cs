/*
 * Wraps a Windows BluetoothLEDevice and offers GATT operations on it: finding a characteristic by
 * service and characteristic GUID, enabling notifications, reading bytes and writing one or more
 * bytes. It can also register a background task that fires when the device's connection changes.
 * Each public GATT method first rejects a device whose status is Disconnected, then goes through
 * GetCharacteristic, which takes the first matching characteristic and marks it as requiring
 * encryption. Exceptions in the public methods are logged and turned into false or null. The
 * background task name is built from the device's numeric address, which lets IsTaskRegistered
 * find an earlier registration so RegisterConnectionTask does not register the same device twice.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Background;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media.Imaging;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Holds the wrapped device plus a cleaned copy of the address string; Dispose only drops the
    /// device reference, and every member that reads Device afterwards throws
    /// NullReferenceException.
    /// </summary>
    class BLEDevice : IBLEDevice
    {
        #region Private members

        /// <summary>
        /// Backround tasj name suffix connection
        /// </summary>
        private const string ConnectionTaskNameSuffix = "connection";

        /// <summary>
        /// The address string passed to the constructor with all parentheses removed; it is used
        /// for log messages and returned by BluetoothAddress, while TaskName uses the numeric
        /// address from the device instead.
        /// </summary>
        private string macAddress;

        #endregion

        #region Ctor

        /// <summary>
        /// Wraps BluetoothLEDevice
        /// </summary>
        /// <param name="device">BluetoothLEDevice object</param>
        /// <param name="macAddress"></param>
        public BLEDevice(BluetoothLEDevice device, string macAddress)
        {
            // Removes every "(" and ")" anywhere in the string, not only at the ends, so "(abc)"
            // becomes "abc"; a null macAddress throws here, before Device is assigned.
            this.macAddress = macAddress.Replace("(", string.Empty).Replace(")", string.Empty);

            this.Device = device;
            Logger.Info("BLEDevice Ctor : " + this.macAddress);
        }

        /// <summary>
        /// The finalizer only writes a log line and releases nothing.
        /// </summary>
        ~BLEDevice()
        {
            Logger.Info($"~BLEDevice {macAddress}");
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// GC.SuppressFinalize is not called, so the finalizer still runs and logs even after an
        /// explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Only clears the reference; the BluetoothLEDevice itself is not disposed here. A second
        /// call is harmless because Device is already null, so the log line is skipped.
        /// </summary>
        protected virtual void Dispose(bool dispose)
        {
            if (dispose == true)
            {
                if (this.Device != null)
                {
                    Logger.Info("BLEDevice Disponse: " + this.macAddress);
                }
                // After this, IsConnected, the GATT methods and the address and task-name
                // properties all dereference a null Device.
                this.Device = null;
            }
        }

        #endregion

        #region Internal properties

        /// <summary>
        /// Bluetooth address
        /// </summary>
        public string BluetoothAddress { get { return macAddress; } }

        #endregion

        #region IBLEDevice properties

        /// <summary>
        /// Returns true if device has the status connected.
        /// Otherwise false
        /// </summary>
        public bool IsConnected { get { return this.Device.ConnectionStatus == BluetoothConnectionStatus.Connected; } }

        #endregion

        #region Protected properties

        /// <summary>
        /// Provides reference to BluetoothLEDevice object
        /// </summary>
        protected BluetoothLEDevice Device { get; private set; }

        /// <summary>
        /// Returns Bluetooth address as unsigned long
        /// </summary>
        protected ulong BluetoothAddressUlong
        {
            // Numeric address from the wrapped device, which is the source of TaskName and the hex
            // values in the registration logs.
            get { return this.Device.BluetoothAddress; }
        }

        /// <summary>
        /// returns the device id
        /// </summary>
        protected string DeviceId
        {
            get { return this.Device.DeviceId; }
        }

        /// <summary>
        /// Backround task name
        /// </summary>
        protected string TaskName
        {
            get
            {
                // Formats the address as lowercase hex without leading zeros and appends the
                // suffix, so address 0x1A2B gives "1a2bconnection"; IsTaskRegistered depends on
                // this exact name to detect an existing registration.
                return $"{this.BluetoothAddressUlong:x}{BLEDevice.ConnectionTaskNameSuffix}";
            }
        }

        #endregion

        #region IBLEDevice methods

        /// <summary>
        /// Enable notify on the characterstic and client configuration descriptor of the device.
        /// </summary>
        public async Task<bool> EnableNotifyAsync(Guid serviceId, Guid characteristic)
        {
            // always take into account if the device is connect or not
            if (this.Device.ConnectionStatus == BluetoothConnectionStatus.Disconnected)
            {
                Logger.Info("cannot EnableNotifyAsync to disconnected device:" + macAddress);
                // Only the Disconnected status is rejected; any other status goes on to the write
                // below.
                return false;
            }

            try
            {
                // A null result covers a missing service, a missing characteristic, a disconnected
                // device or an exception inside GetCharacteristic; all of them end in the false
                // return at the bottom.
                var gattChar = this.GetCharacteristic(serviceId, characteristic);
                if (gattChar != null)
                {
                    // Writes Notify into the characteristic's client configuration descriptor;
                    // true is returned only when the device reports Success for this write.
                    var status = await gattChar.WriteClientCharacteristicConfigurationDescriptorAsync(
                        GattClientCharacteristicConfigurationDescriptorValue.Notify);

                    if (status == GattCommunicationStatus.Success)
                    {
                        Logger.Info($"EnableNotifyAsync: Success to write client configuration descriptor for {characteristic}");
                        return true;
                    }
                    else
                    {
                        Logger.Error($"EnableNotifyAsync: failed to write client configuration descriptor for {characteristic}");
                    }
                }
                else
                {
                    Logger.Info($"EnableNotifyAsync: couldn't get the characteristic {characteristic}");
                }
            }
            catch (Exception e)
            {
                Logger.Error("EnableNotifyAsync: threw an exception " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Reads bytes from the characteristic
        /// </summary>
        public async Task<Byte[]> ReadBytesAsync(Guid serviceId, Guid characteristic)
        {
            // always take into account if the device is connect or not
            if (this.Device.ConnectionStatus == BluetoothConnectionStatus.Disconnected)
            {
                Logger.Info("Cannot ReadBytesAsync to disconnect device:" + macAddress);
                return null;
            }

            // This call sits outside the try block, but GetCharacteristic catches its own
            // exceptions and returns null instead.
            var thechar = this.GetCharacteristic(serviceId, characteristic);
            if (thechar == null)
            {
                // null signals failure, while a successful read of a zero-length value returns an
                // empty array, so callers can tell the two apart.
                return null;
            }

            try
            {
                GattReadResult result = await thechar.ReadValueAsync();
                if (result.Status == GattCommunicationStatus.Success)
                {
                    // The array is sized to the buffer length, so ReadBytes fills it exactly; a
                    // 4-byte value gives a 4-element array.
                    byte[] Data = new byte[result.Value.Length];

                    DataReader.FromBuffer(result.Value).ReadBytes(Data);

                    return Data;
                }
            }
            catch (Exception e)
            {
                Logger.Error("ReadBytesAsync: threw an exception: " + e.Message);
            }

            // Reached when the read status is not Success or the read throws; both cases return
            // null.
            return null;
        }

        /// <summary>
        /// Writes the given value, returns true
        /// if successful, otherwise false
        /// </summary>
        public async Task<bool> WriteByteAsync(byte val, Guid service, Guid characteristic)
        {
            // always take into account if the device is connect or not
            if (this.Device.ConnectionStatus == BluetoothConnectionStatus.Disconnected)
            {
                Logger.Info("Cannot WriteByteAsync to disconnected device:" + macAddress);
                return false;
            }

            try
            {
                var thechar = this.GetCharacteristic(service, characteristic);
                if (thechar == null)
                {
                    // A missing characteristic returns false without a log line here, because
                    // GetCharacteristic has already logged any exception it caught.
                    return false;
                }

                // The DataWriter collects the single byte; DetachBuffer below hands those bytes
                // over as the IBuffer to send.
                var writer = new DataWriter();

                writer.WriteByte(val);

                Logger.Info(">>Starting WriteWithResponse... ");

                // With WriteWithoutResponse the peripheral sends no acknowledgement, so Success
                // means the write was issued, not that the device processed the byte.
                GattCommunicationStatus result = await thechar.WriteValueAsync(writer.DetachBuffer(), GattWriteOption.WriteWithoutResponse);
                if (result != GattCommunicationStatus.Success)
                {
                    Logger.Error("WriteByteAsync: failed to write a byte");
                }
                else
                {
                    Logger.Info("<<WriteByteAsync succeeded");
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error("WriteByteAsync threw an exception: " + e.Message);
            }

            return false;


        }

        /// <summary>
        /// Write byte the given value, returns true
        /// if successful, otherwise false
        /// </summary>
        public async Task<bool> WriteBytesAsync(byte[] val, Guid service, Guid characteristic)
        {
            // always take into account if the device is connect or not
            if (this.Device.ConnectionStatus == BluetoothConnectionStatus.Disconnected)
            {
                Logger.Info("Cannot WriteByteAsync to disconnected device:" + macAddress);
                return false;
            }

            try
            {
                var thechar = this.GetCharacteristic(service, characteristic);
                if (thechar == null)
                {
                    return false;
                }

                var writer = new DataWriter();

                // The whole array goes out in one write to the characteristic; there is no
                // splitting for arrays longer than the link can carry.
                writer.WriteBytes(val);

                // Uses the same unacknowledged write option as WriteByteAsync, with the same
                // limited meaning of Success.
                GattCommunicationStatus result = await thechar.WriteValueAsync(writer.DetachBuffer(), GattWriteOption.WriteWithoutResponse);
                if (result != GattCommunicationStatus.Success)
                {
                    Logger.Error("WriteBytesAsync failed to write bytes");
                }
                else
                {
                    Logger.Info($"WriteBytesAsync succeeded to write on characteristic: {characteristic}");
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error("WriteBytesAsync threw an exception: " + e.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns GattCharacteristic class based on the given service and characteristic uuids
        /// If characteristic couldn't be found the method returns NULL
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="charId"></param>
        /// <returns></returns>
        public GattCharacteristic GetCharacteristic(Guid serviceId, Guid charId)
        {
            // always take into account if the device is connect or not
            if (this.Device.ConnectionStatus == BluetoothConnectionStatus.Disconnected)
            {
                Logger.Info("cannot GetCharacteristic from disconnected device: " + macAddress);
                return null;
            }

            try
            {
                // Lookup is by UUID on the live device object; a null service, a null list or an
                // empty list all fall through to the null return.
                var service = this.Device.GetGattService(serviceId);
                if (service != null)
                {
                    var characteristics = service.GetCharacteristics(charId);
                    if (characteristics != null)
                    {
                        if (characteristics.Count > 0)
                        {
                            // If several characteristics share the UUID, only the first is used
                            // and the rest are ignored.
                            var characterstic = characteristics.First();
                            // Sets the protection level on the returned object, so later reads and
                            // writes through it require an encrypted link; every caller in this
                            // class receives the characteristic with this setting.
                            characterstic.ProtectionLevel = GattProtectionLevel.EncryptionRequired;

                            return characterstic;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("GetCharacteristic threw an exception " + e.Message);
            }

            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Registers connection trigger
        /// </summary>
        /// <param name="entryPoint">background task entry point</param>
        /// <returns></returns>
        public async Task<bool> RegisterConnectionTask(string entryPoint)
        {
            Logger.Info($"BLEDevice:RegisterConnectionTask");

            // Starts as true so that when a task with this name already exists, the method returns
            // true without requesting access or registering again.
            bool bStatus = true;

            try
            {
                if (this.IsTaskRegistered() == false)
                {
                    // Background access is requested only when no task is registered yet.
                    var status = await BackgroundExecutionManager.RequestAccessAsync();

                    // Any access result other than Denied is treated as permission to register.
                    if (status != BackgroundAccessStatus.Denied)
                    {
                        bStatus = await this.RegisterTask(entryPoint);
                    }
                    else
                    {
                        bStatus = false;
                    }

                    Logger.Info($"BLEDevice:RegisterConnectionTask:BackgroundExecutionManager:Status:{bStatus.ToString()}");

                }
            }
            catch (Exception e)
            {
                // Exceptions from RequestAccessAsync or the registration check are logged and
                // reported as false.
                bStatus = false;
                Logger.Info("RegisterConnectionTask threw and exception: " + e.Message);
            }

            return bStatus;
        }

        /// <summary>
        /// registers the task
        /// </summary>
        /// <param name="entryPoint"></param>
        /// <returns></returns>
        private async Task<bool> RegisterTask(string entryPoint)
        {
            try
            {
                Logger.Info($"Register BLE Connection Task: {this.TaskName}");

                var builder = new BackgroundTaskBuilder();
                builder.Name = this.TaskName;
                builder.TaskEntryPoint = entryPoint;
                // The trigger is tied to this device's id, so the registered task fires on
                // connection changes of this device only.
                var trigger = await DeviceConnectionChangeTrigger.FromIdAsync(this.Device.DeviceId);

                // MaintainConnection is set only where the trigger reports support for it;
                // otherwise the trigger is used as it is.
                if (trigger.CanMaintainConnection == true)
                {
                    // Ensure we maintain a connection. 
                    trigger.MaintainConnection = true;

                    Logger.Info($"Set up auto reconnection: {builder.Name}");
                }

                builder.SetTrigger(trigger);

                // Registration happens before the handlers are attached; the handlers belong to
                // this registration object, and both only log.
                var registration = builder.Register();
                registration.Progress += this.BackgroundRegistrationProgress;
                registration.Completed += this.BackgroundRegistrationCompleted;

                Logger.Info($"Registered connection task: {builder.Name}");

                // Any exception from trigger creation or Register lands in the catch and gives
                // false.
                return true;
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to register connection trigger: Address:{this.macAddress} {e}");
            }

            return false;
        }

        /// <summary>
        /// Checks if there is background task registered task source
        /// </summary>
        private bool IsTaskRegistered()
        {
            Logger.Info($"IsTaskRegistered Address:{this.BluetoothAddressUlong:x}");

            try
            {
                var allTasks = BackgroundTaskRegistration.AllTasks;
                // Matches by name only, so any registered task whose name equals TaskName counts
                // as this device's connection task.
                if (allTasks.Any(t => t.Value.Name == this.TaskName))
                {
                    Logger.Info($"Found existing connection trigger task for the device {this.BluetoothAddressUlong:x}.");
                    return true;
                }
            }
            catch (Exception e)
            {
                // On failure the method returns false, which makes RegisterConnectionTask try to
                // register.
                Logger.Error($"Failed to retrieve application task list. Address{this.BluetoothAddressUlong:x}. {e.ToString()}");
            }

            return false;
        }


        /// <summary>
        /// Only logs; no state in this class changes when the task completes.
        /// </summary>
        private void BackgroundRegistrationCompleted(BackgroundTaskRegistration sender, BackgroundTaskCompletedEventArgs args)
        {
            Logger.Info($"BLEConnectionTaskRegistrationCompleted");
        }

        /// <summary>
        /// Only logs progress reports from the registered task.
        /// </summary>
        private void BackgroundRegistrationProgress(BackgroundTaskRegistration sender, BackgroundTaskProgressEventArgs args)
        {
            Logger.Info($"BLEConnectionTaskBackgroundRegistrationProgress");
        }

        #endregion

        /// <summary>
        /// Reads a string value from the characteristic or an empty string if not succeeded.
        /// </summary>
        private async Task<string> ReadStringValue(GattCharacteristic charasteristic)
        {
            // This helper has no connection check and no try block, so exceptions from the read
            // reach the caller.
            GattReadResult result = await charasteristic.ReadValueAsync();

            if (result.Status == GattCommunicationStatus.Success)
            {
                // Reads the entire buffer as one string using the DataReader's default encoding,
                // UTF-8.
                return DataReader.FromBuffer(result.Value).ReadString(result.Value.Length);
            }
            // An empty string covers every non-Success status, so it cannot be told apart from a
            // characteristic that really holds an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Reads a single byte to the characteristic, or if failed, returns 0
        /// </summary>
        private async Task<byte> ReadByte(Guid serviceId, Guid characteristic)
        {
            // The disconnected check happens inside GetCharacteristic, which returns null and
            // leads to the 0 below.
            var thechar = this.GetCharacteristic(serviceId, characteristic);
            if (thechar == null)
            {
                return 0;
            }

            // Unlike ReadBytesAsync, this read is not wrapped in try, so read exceptions propagate
            // to the caller.
            var result = await thechar.ReadValueAsync();
            if (result.Status == GattCommunicationStatus.Success)
            {
                var dataReader = DataReader.FromBuffer(result.Value);
                // Only the first byte of the value is returned; any further bytes are ignored.
                return dataReader.ReadByte();
            }

            // A failed read returns 0, the same value as a real 0 byte from the device.
            return 0;
        }
    }
}
