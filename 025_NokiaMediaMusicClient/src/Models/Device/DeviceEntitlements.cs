using System;
using System.Net;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.Devices;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Device
{
    /// <summary>
    /// What this device may do with the unlimited music service: the music service's device status for the IMEI,
    /// kept in isolated storage so the app starts with the last known answer, refreshed from the service.
    /// </summary>
    public class DeviceEntitlements : IDeviceEntitlements
    {
        private const string StorageFile = "deviceEntitlements";

        /// <summary>IMEI prefix of devices sold with music included for ever; they can't activate the unlimited service.</summary>
        private const string CwmImeiPrefix = "44920";

        private readonly object _lock = new object();

        public event EventHandler DeviceConfigurationChanged;

        public IMusicClientFactory ApiFactory { get; set; }

        public IApplicationCulture ApplicationCulture { get; set; }

        public IMusicClientLogger ClientLogger { get; set; }

        public IDeviceIdentifiers DeviceIdentifiers { get; set; }

        public ISerialiser Serialiser { get; set; }

        public IStoreSettings StoreSettings { get; set; }

        public IDeviceEntitlementsDto Entitlements { get; private set; }

        public bool IsInitialised { get; private set; }

        public DeviceStatus Status { get; private set; }

        public HttpStatusCode? LastKnownHttpStatus { get; private set; }

        public void Clear(bool clearIsolatedStorage = true)
        {
            lock (_lock)
            {
                this.Entitlements = null;
                this.IsInitialised = false;
                this.Status = DeviceStatus.Unknown;
                if (clearIsolatedStorage)
                {
                    this.Serialiser.Destroy(StorageFile);
                }
            }
        }

        /// <summary>
        /// Takes the stored entitlements (the app can go on at once) and asks the service for the current ones.
        /// </summary>
        public void Initialise()
        {
            var stored = this.Serialiser.Deserialize<StoredEntitlements>(StorageFile);
            if (stored != null && stored.Entitlements != null)
            {
                lock (_lock)
                {
                    this.Entitlements = stored.Entitlements;
                    this.Status = stored.Status;
                    this.IsInitialised = true;
                }

                this.RaiseDeviceConfigurationChanged();
            }

            Task.Run(() => this.Refresh(false));
        }

        public async Task Refresh(bool clearIsolatedStorage = true, IUserSubscriptions subscriptions = null)
        {
            if (clearIsolatedStorage)
            {
                this.Clear(true);
            }

            this.DeviceIdentifiers.Refresh();
            string imei = this.DeviceIdentifiers.Imei;
            DeviceStatus status = this.Status;
            try
            {
                var response = await this.ApiFactory.Create().GetDeviceStatusAsync(imei).ConfigureAwait(false);
                this.LastKnownHttpStatus = response.StatusCode;
                if (response.Succeeded)
                {
                    status = response.Result;
                }
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Device status could not be fetched: {0}", e.Message);
                await this.ClientLogger.LogAsync(e, ClientLogCategory.KnownException).ConfigureAwait(false);
            }

            this.Apply(imei, status);
        }

        public void SetDeviceRegistered()
        {
            this.Apply(this.Entitlements != null ? this.Entitlements.Imei : this.DeviceIdentifiers.Imei, DeviceStatus.DeviceEntitledToNmu);
        }

        private void Apply(string imei, DeviceStatus status)
        {
            bool isCwm = imei != null && imei.StartsWith(CwmImeiPrefix, StringComparison.Ordinal);
            var entitlements = new DeviceEntitlementsDto
            {
                Imei = imei,
                Territory = this.ApplicationCulture != null ? this.ApplicationCulture.Territory : null,
                IsCwmDevice = isCwm,
                IsARegisteredDevice = status == DeviceStatus.DeviceEntitledToNmu,
                CanRegister = status == DeviceStatus.DeviceEntitledToNmu && !isCwm,
                CanActivateNmu = status == DeviceStatus.DeviceEntitledToNmu && !isCwm
            };

            bool changed;
            lock (_lock)
            {
                changed = !this.IsInitialised || this.Status != status || entitlements.HasChangedRelativeTo(this.Entitlements);
                this.Entitlements = entitlements;
                this.Status = status;
                this.IsInitialised = true;
            }

            this.Serialiser.Serialise(StorageFile, new StoredEntitlements { Entitlements = entitlements, Status = status });
            if (changed)
            {
                this.RaiseDeviceConfigurationChanged();
            }
        }

        private void RaiseDeviceConfigurationChanged()
        {
            var handler = this.DeviceConfigurationChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// What is kept in isolated storage.
        /// </summary>
        public sealed class StoredEntitlements
        {
            public DeviceEntitlementsDto Entitlements { get; set; }

            public DeviceStatus Status { get; set; }
        }
    }
}
