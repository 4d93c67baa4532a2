/*
 * Supplies identifiers for the current device, from two sources. Model, manufacturer, firmware,
 * hardware and device id are read lazily from platform properties and cached in fields. The
 * SIM-derived values (IMSI, MSIN, MCC, MNC and their network counterparts) and the IMEI live in
 * one InternalDeviceIdentifiers record. That record is loaded from a serialised file at
 * construction and rebuilt by Refresh when the file yields nothing. Refresh takes a named mutex,
 * rebuilds the record from DeviceManager, writes it back to the file, and only then swaps it in,
 * so the file and the in-memory copy hold the same values after each refresh.
 */
#region Using Directives

using System;
using Microsoft.Devices;
using Microsoft.Phone.Info;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Music.Features.Platform;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Serialisation;
using Nokia.Utilities.Threading;

#endregion

namespace Nokia.Media.AudioAgent.Core.Models.Device
{
    /// <summary>
    /// Identifiers that uniquely identify one device.
    /// </summary>
    [CoverageExclude]
    public class DeviceIdentifiersModel : IDeviceIdentifiers, IDevice
    {
        /// <summary>
        /// Key under which the InternalDeviceIdentifiers record is serialised; the constructor
        /// reads it and Refresh overwrites it.
        /// </summary>
        private const string CachedFilename = @"DeviceIdentifiers.dat";

        private readonly ISerialiser _serialiser;

        private string _firmwareVersion;
        private string _hardwareVersion;
        /// <summary>
        /// Holds every SIM and IMEI value; the pass-through getters read it directly, so they
        /// depend on the constructor having loaded it or having run Refresh.
        /// </summary>
        private InternalDeviceIdentifiers _internalDeviceIdentifiers;
        private string _manufacturer;
        private string _model;
        private string _deviceId;
        /// <summary>
        /// Marks that this instance has already run a refresh; unforced Refresh calls return early
        /// once it is true.
        /// </summary>
        private bool _refreshPerformed;

        /// <summary>
        /// Tries the cached file first, and only queries the device through Refresh when
        /// deserialisation returns null, for example on first run when no file exists yet.
        /// </summary>
        public DeviceIdentifiersModel(ISerialiser serialiser)
        {
            _serialiser = serialiser;
            _internalDeviceIdentifiers = _serialiser.Deserialize<InternalDeviceIdentifiers>(CachedFilename);

            if (_internalDeviceIdentifiers == null)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The value is cached only after TryGetValue succeeds, so while the property is
        /// unavailable each read returns null and asks again. The raw bytes are Base64-encoded; for
        /// example the bytes 1, 2, 3 become "AQID".
        /// </summary>
        public string DeviceId
        {
            get
            {
                object uniqueId;

                if ((_deviceId == null) &&
                    DeviceExtendedProperties.TryGetValue("DeviceUniqueId", out uniqueId))
                {
                    var uniqueIdBytes = (byte[]) uniqueId;
                    _deviceId = Convert.ToBase64String(uniqueIdBytes);
                }

                return _deviceId;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                // The same pattern is used by HardwareVersion, Manufacturer and Model: a null or
                // whitespace cache is refilled from DeviceStatus on every read until a non-blank
                // value arrives.
                if (string.IsNullOrWhiteSpace(_firmwareVersion))
                {
                    _firmwareVersion = DeviceStatus.DeviceFirmwareVersion;
                }

                return _firmwareVersion;
            }
        }

        public string FriendlyDeviceName
        {
            get { return Model; }
        }

        public string HardwareVersion
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_hardwareVersion))
                {
                    _hardwareVersion = DeviceStatus.DeviceHardwareVersion;
                }

                return _hardwareVersion;
            }
        }

        /// <summary>
        /// An empty IMEI forces a refresh, bypassing the one-refresh flag, so each read made while
        /// the IMEI stays empty queries the device and rewrites the file again.
        /// </summary>
        public string Imei
        {
            get
            {
                if (string.IsNullOrEmpty(_internalDeviceIdentifiers.Imei))
                {
                    Refresh(true);
                }

                return _internalDeviceIdentifiers.Imei;
            }
        }

        public string Imsi
        {
            get { return _internalDeviceIdentifiers.Imsi; }
        }

        /// <summary>
        /// The first two checks go through the cached Manufacturer property, and each compares it
        /// with a literal name ignoring case. The third check reads DeviceStatus.DeviceManufacturer
        /// directly. Any one match returns true.
        /// </summary>
        public bool IsNokiaDevice
        {
            get
            {
                return String.Equals(Manufacturer, @"XXXX", StringComparison.OrdinalIgnoreCase) ||
                       String.Equals(Manufacturer, "NOKIA", StringComparison.OrdinalIgnoreCase) ||
                       String.Equals(DeviceStatus.DeviceManufacturer, "Microsoft", StringComparison.OrdinalIgnoreCase);
            }
        }

        public string Manufacturer
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_manufacturer))
                {
                    _manufacturer = DeviceStatus.DeviceManufacturer;
                }

                return _manufacturer;
            }
        }

        public string Mcc
        {
            get { return _internalDeviceIdentifiers.Mcc; }
        }

        public string Mnc
        {
            get { return _internalDeviceIdentifiers.Mnc; }
        }

        public string Model
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_model))
                {
                    _model = DeviceStatus.DeviceName;
                }

                return _model;
            }
        }

        public string Msin
        {
            get { return _internalDeviceIdentifiers.Msin; }
        }

        public string NetworkMcc
        {
            get { return _internalDeviceIdentifiers.NetworkMcc; }
        }

        public string NetworkMnc
        {
            get { return _internalDeviceIdentifiers.NetworkMnc; }
        }

        /// <summary>
        /// Rebuilds the SIM and IMEI record from the device. Unless force is true, it runs at most
        /// once per instance. A forced run replaces the whole record, so a SIM value that can no
        /// longer be read becomes null rather than keeping its earlier value.
        /// </summary>
        public void Refresh(bool force = false)
        {
            if (_refreshPerformed &&
                !force)
            {
                return;
            }

            // The named mutex makes callers that share this name take turns, so only one of them
            // rebuilds and writes the file at a time.
            var mutex = MutexFactory.Create(false, "DeviceIdentifiersMutexLock");

            try
            {
                try
                {
                    mutex.WaitOne();
                }
                catch
                {
                }

                // The flag is checked again after the wait, because another refresh on this
                // instance may have finished while this call was blocked.
                if (_refreshPerformed && !force)
                {
                    return;
                }
                // The flag is set before any device query, so a refresh whose SIM read fails still
                // counts as performed for later unforced calls.
                _refreshPerformed = true;

                var deviceManager = new DeviceManager(false);
                var identifiers = new InternalDeviceIdentifiers();

                // Any exception from the SIM query is swallowed, leaving the SIM fields null while
                // the IMEI is still read below.
                try
                {
                    var simData = deviceManager.GetActiveSimDetails();

                    if (simData != null)
                    {
                        identifiers.Imsi = simData.IMSI;
                        identifiers.Msin = simData.BaseMSIN;
                        identifiers.Mcc = simData.MCC;
                        identifiers.Mnc = simData.MNC;
                        identifiers.NetworkMcc = simData.NetworkMCC;
                        identifiers.NetworkMnc = simData.NetworkMNC;
                    }
                }
                catch (Exception)
                {
                    // Ignore if an SIM card exception is thrown
                }

                // On the emulator a fixed IMEI string is used instead of querying DeviceManager
                // for device details.
                if (Microsoft.Devices.Environment.DeviceType == DeviceType.Emulator)
                {
                    const string emulatorIMEI = "359300040037039";

                    identifiers.Imei = emulatorIMEI;
                }
                else
                {
                    var deviceData = deviceManager.GetDeviceDetails();

                    if (deviceData != null)
                    {
                        identifiers.Imei = deviceData.IMEI;
                    }
                }

                // The file is written before the field is replaced, so the record persisted is the
                // one that becomes current.
                _serialiser.Serialise(CachedFilename, identifiers);

                _internalDeviceIdentifiers = identifiers;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Holds the values that are persisted under CachedFilename; its property names form the
        /// serialised shape of that file.
        /// </summary>
        private class InternalDeviceIdentifiers
        {
            public string Imei { get; set; }
            public string Imsi { get; set; }
            public string Mcc { get; set; }
            public string Mnc { get; set; }
            public string Msin { get; set; }
            public string NetworkMcc { get; set; }
            public string NetworkMnc { get; set; }
        }
    }
}
