/*
 * Wraps a registry manager to list devices, read and write their properties and toggle GPS
 * logging, and polls the registry for changes. The first subscription to DeviceRegistryChanged
 * starts a 500 ms timer. Each tick reads a LastUpdatedFlag string and raises the event when it
 * differs from the last one seen; every 120 ticks it also raises a GPS refresh event. Reads turn
 * string keys into DevicePropertyType. Writes go through DeviceProperty to skip read-only types
 * and store booleans as "1" or "0".
 */
using System;
using System.Collections.Generic;
using Nokia.DeviceHub.Service;
using System.Threading;

namespace Nokia.DeviceHub.Service.Implementation
{
    public class DeviceRegistryHelper : IDeviceRegistryHelper
    {
        /// <summary>
        /// Created lazily on the first event subscription; its callbacks run on thread-pool
        /// threads.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// When true, the next tick skips the change check once and clears the flag.
        /// </summary>
        private bool ignoreNextRegistryChangedCallBack;

        /// <summary>
        /// Counts ticks for the GPS refresh; reset to 0 whenever a registry change is raised.
        /// </summary>
        private int timerTick;

        /// <summary>
        /// Starts empty, so the first non-empty flag read after subscribing raises the event once.
        /// </summary>
        private string storedLastUpdatedFlag = string.Empty;

        private Nokia_DeviceHub_ServiceWinPRT.IRegistryManager registryManger;

        public DeviceRegistryHelper(Nokia_DeviceHub_ServiceWinPRT.IRegistryManager regManager)
        {
            this.registryManger = regManager;
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
        
        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                if (this.timer != null)
                {
                    this.timer.Dispose();
                    this.timer = null;
                }
            }
        }

        private event DeviceRegistryChangedEvent InternalDeviceRegistryChanged;
        public event DeviceRegistryChangedEvent DeviceRegistryChanged
        {
            add
            {
                // Only the first add creates the timer. Removing handlers does not stop it; after
                // StopAppMainTimer, a new subscription starts it again.
                if (this.timer == null)
                {
                    this.timer = new Timer(this.AppMainTimer, null, TimeSpan.FromMilliseconds(500), TimeSpan.FromMilliseconds(500));
                }
                this.InternalDeviceRegistryChanged += value;
            }

            remove
            {
                this.InternalDeviceRegistryChanged -= value;
            }
        }

        public bool IsGPSTrackingSupported { get; set; }

        /// <summary>
        /// Each access goes to the registry manager; nothing is cached here.
        /// </summary>
        public bool IsGPSTrackingEnabled
        {
            get
            {
                return this.registryManger.IsGPSLoggingEnabled();
            }

            set
            {
                this.registryManger.ToggleGPSTracking(value);
            }
        }

        private event Action<bool> InternalRefreshGPSInfoTimeOut;

        /// <summary>
        /// Change to Infinite halts further scheduling before Dispose; nulling the field lets a
        /// later subscription restart polling.
        /// </summary>
        public void StopAppMainTimer()
        {
            if (this.timer != null)
            {
                this.timer.Change(Timeout.Infinite, Timeout.Infinite);
                this.timer.Dispose();
                this.timer = null;
            }
        }

        public IEnumerable<string> GetDevices()
        {
            return this.registryManger.GetDevices();
        }

        /// <summary>
        /// Returns a new dictionary on every call. It skips blank values and keys that fail to
        /// parse or parse to Unknown; if two registry keys map to the same type, the first one
        /// wins.
        /// </summary>
        public Dictionary<DevicePropertyType, string> GetDeviceProperties(string address)
        {
            Dictionary<DevicePropertyType, string> dict = new Dictionary<DevicePropertyType, string>();
            foreach (var pair in this.registryManger.GetDeviceProperties(address))
            {
                if (!string.IsNullOrWhiteSpace(pair.Value))
                {
                    DevicePropertyType keyType = DevicePropertyType.Unknown;
                    if (PropertyHelper.Deserialize(pair.Key, out keyType) &&
                        keyType != DevicePropertyType.Unknown &&
                        !dict.ContainsKey(keyType))
                    {
                        dict.Add(keyType, pair.Value);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// The DeviceProperty constructor throws for unlisted property types, and read-only types
        /// are silently ignored. The registry key is the enum name.
        /// </summary>
        public void SetDevPropToReg(string address, DevicePropertyType property, object value)
        {
            DeviceProperty devProp = new DeviceProperty(property);
            if (devProp.PropertyAccess == DeviceProperty.RWAccess.ReadOnly)
                return;
            // Booleans become "1" or "0" to match the bool Deserialize; other values use ToString.
            string text = value is bool ? ((bool)value ? "1" : "0") : value.ToString();
            this.registryManger.SetDeviceProperty(address, property.ToString(), text);
        }

        private void AppMainTimer(object state)
        {
            // Increments before testing, so the refresh fires at ticks 120, 240 and so on, about
            // every 60 s at 500 ms per tick.
            if (++this.timerTick % 120 == 0)
            {
                this.timerTick = 0;
                if (this.InternalRefreshGPSInfoTimeOut != null)
                {
                    this.InternalRefreshGPSInfoTimeOut(IsGPSTrackingEnabled);
                }
            }

            // Checked after the GPS refresh, so skipping a change check never delays that refresh.
            if (this.ignoreNextRegistryChangedCallBack)
            {
                this.ignoreNextRegistryChangedCallBack = false;
                return;
            }

            if (this.InternalDeviceRegistryChanged != null)
            {
                int sizeLastUpdatedFlag = 0;

                string lastUpdatedFlagStr = this.registryManger.ReadStringValue("Software\\OEM\\NOKIA\\NokiaAccessories\\Devices\\", "LastUpdatedFlag", out sizeLastUpdatedFlag);

                // Requires a positive size from the read as well as a change, so a missing or
                // empty flag never raises the event.
                if (sizeLastUpdatedFlag > 0 && !this.storedLastUpdatedFlag.Equals(lastUpdatedFlagStr))
                {
                    this.storedLastUpdatedFlag = lastUpdatedFlagStr;
                    this.timerTick = 0;
                    this.InternalDeviceRegistryChanged(this, new DeviceRegistryChangedEventArgs());
                }
            }
        }
    }
}
