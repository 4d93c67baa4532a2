/*
 * Gathers device and platform facts for analytics: manufacturer, model name, a type designator, OS
 * version, platform tag, and the publisher host id, both live and as stored in OEM settings. The
 * three device-describing properties read the DeviceTargetingInfo registry key and keep the result
 * in static fields, so later reads reuse it. Manufacturer and name fall back to DeviceStatus when
 * the registry value is missing or empty. SaveDeviceIdToOEMStorage writes an id into OEM storage,
 * and CachedDeviceId reads that storage back.
 */
using Nokia.Analytics.Internal.Data.OEM;
using System;
using System.Diagnostics;

namespace Nokia.Analytics.Internal.Platform
{
    class PlatformInfo
    {
        public const string PlatformWP = "WP";
        public const string PlatformWindows = "Windows";
        static string TheDeviceManufacturer;
        static string TheDeviceModelName;
        static string TheNokiaDeviceTypeDesignator;

        /// <summary>
        /// Because of Conditional, calls to this method are dropped at compile time unless the
        /// calling code defines WINDOWS_PHONE.
        /// </summary>
        [Conditional("WINDOWS_PHONE")]
        public static void SaveDeviceIdToOEMStorage(String deviceId)
        {
            // Null or empty ids are rejected before OEM storage is opened, so a stored id is never
            // blanked this way.
            if (string.IsNullOrEmpty(deviceId))
            {
                throw new ArgumentException("Device Id can't be empty or null.", "deviceId");
            }

            OEMData oemData = new OEMData();
            oemData.Settings.PublisherHostId = deviceId;
            oemData.Save();
        }

        public static String DeviceManufacturer
        {
            get
            {
                // Null marks "not yet read". If both the registry and DeviceStatus give null, the
                // lookup runs again on the next get.
                if (TheDeviceManufacturer == null)
                {
                    try
                    {
                        PlatformRegistry.TryGetValue(@"System\Platform\DeviceTargetingInfo", @"PhoneManufacturer", out TheDeviceManufacturer);
                    }
                    catch (Exception)
                    {
                        // no op (probably running on a 7.8 phone) ...
                    }
                    // An empty registry value counts as missing and is replaced by the
                    // DeviceStatus value.
                    if (string.IsNullOrEmpty(TheDeviceManufacturer))
                    {
                        TheDeviceManufacturer = Microsoft.Phone.Info.DeviceStatus.DeviceManufacturer;
                    }
                }
                return TheDeviceManufacturer;
            }
        }

        public static String DeviceName
        {
            get
            {
                if (TheDeviceModelName == null)
                {
                    try
                    {
                        PlatformRegistry.TryGetValue(@"System\Platform\DeviceTargetingInfo", @"PhoneModelName", out TheDeviceModelName);
                    }
                    catch (Exception)
                    {
                        // no op (probably running on a 7.8 phone) ...
                    }
                    if (string.IsNullOrEmpty(TheDeviceModelName))
                    {
                        TheDeviceModelName = Microsoft.Phone.Info.DeviceStatus.DeviceName;
                    }
                }
                return TheDeviceModelName;
            }
        }

        public static String NokiaDeviceTypeDesignator
        {
            get
            {
                // There is no fallback here, so if the registry read throws or yields null, the
                // field stays null and is looked up again on every get.
                if (TheNokiaDeviceTypeDesignator == null)
                {
                    try
                    {
                        PlatformRegistry.TryGetValue(@"System\Platform\DeviceTargetingInfo", @"PhoneManufacturerModelName", out TheNokiaDeviceTypeDesignator);
                    }
                    catch (Exception)
                    {
                        // no op (probably running on a 8.0 phone or similar) ...
                    }
                }
                return TheNokiaDeviceTypeDesignator;
            }
        }

        public static String OSVersion
        {
            get
            {
                // This yields the dot-separated version components, for example "8.0.10211.0".
                return Environment.OSVersion.Version.ToString();
            }
        }

        public static String PlatformName
        {
            get
            {
                return PlatformWP;
            }
        }

        /// <summary>
        /// Publisher host id as reported by the platform.
        /// </summary>
        public static string DeviceId
        {
            get
            {
                var deviceId = String.Empty;
                // The id is read live on every get and is not cached; the empty initial value is
                // always overwritten.
                deviceId = Windows.Phone.System.Analytics.HostInformation.PublisherHostId;
                return deviceId;
            }
        }

        /// <summary>
        /// Publisher host id as it was cached in the OEM storage.
        /// </summary>
        public static string CachedDeviceId
        {
            get
            {
                var deviceId = String.Empty;
                // A fresh OEMData is built on each get, so this returns whatever
                // SaveDeviceIdToOEMStorage last stored.
                var oemData = new OEMData();
                deviceId = oemData.Settings.PublisherHostId;
                return deviceId;
            }
        }
    }
}
