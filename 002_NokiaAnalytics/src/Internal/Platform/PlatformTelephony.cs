using System;
using NokiaAnalyticsNative;

namespace Nokia.Analytics.Internal.Platform
{
    /// <summary>
    /// Wraps cellular engine(Cellcore) functionality.
    /// </summary>
    internal class PlatformTelephony
    {
        /// <summary>
        /// Returned for the country and network codes whenever the Cellcore engine cannot be
        /// created.
        /// </summary>
        private const int INVALID_CODE_DATA = -1;

        /// <summary>
        /// Created lazily by EnsureSystemResources. It stays null when the factory returns null.
        /// </summary>
        private Cellcore telephonyEngine;

        /// <summary>
        /// Event raised when the cellular device IMEI has been retrieved.
        /// </summary>
        public event ConfigurationChangedEventHandler IMEIChanged
        {
            // Accessors call EnsureSystemResources so the engine exists before subscribing.
            add { if (EnsureSystemResources()) telephonyEngine.IMEIRetrieved += value; }
            remove { if (EnsureSystemResources()) telephonyEngine.IMEIRetrieved -= value; }
        }

        /// <summary>
        /// Event raised when the cellular device IMSI has been retrieved.
        /// </summary>
        public event ConfigurationChangedEventHandler IMSIRetrieved
        {
            add { if (EnsureSystemResources()) telephonyEngine.IMSIRetrieved += value; }
            remove { if (EnsureSystemResources()) telephonyEngine.IMSIRetrieved -= value; }
        }

        /// <summary>
        /// Event raised when the cellular device configuration changed.
        /// </summary>
        public event ConfigurationChangedEventHandler ConfigurationChanged
        {
            add { if (EnsureSystemResources()) telephonyEngine.ConfigurationChanged += value; }
            remove { if (EnsureSystemResources()) telephonyEngine.ConfigurationChanged -= value; }
        }

        /// <summary>
        /// Gets if telephony is supported by platform.
        /// </summary>
        public bool TelephonySupported
        {
            // Reading this has a side effect: it creates the engine on first access.
            get { return EnsureSystemResources(); }
        }

        /// <summary>
        /// The IMEI of the cellular device. String will be empty if IMEI is
        /// not available or operation failed.
        /// </summary>
        public string IMEI
        {
            get
            {
                if (EnsureSystemResources()) 
                    return GetIMEI();

                return string.Empty;
            }
        }

        /// <summary>
        /// The Mobile Country Code of the selected network or -1
        /// if it is not available.
        /// </summary>
        public int MCC
        {
            get
            {
                if (EnsureSystemResources())
                    return GetMCC();

                return INVALID_CODE_DATA;
            }
        }

        /// <summary>
        /// The Mobile Network Code of the selected network or -1
        /// if it is not available.
        /// </summary>
        public int MNC
        {
            get
            {
                if (EnsureSystemResources())
                    return GetMNC();

                return INVALID_CODE_DATA;
            }
        }

        /// <summary>
        /// The Mobile Country Code of the network that the device is
        /// currently attached to. It might be different from the Home MCC code
        /// when the device is on a roaming network
        /// </summary>
        public int NetworkMCC
        {
            get
            {
                if (EnsureSystemResources())
                    return GetNetworkMCC();

                return INVALID_CODE_DATA;
            }
        }

        /// <summary>
        /// The Mobile Network Code of the network that the device is
        /// currently attached to.
        /// </summary>
        public int NetworkMNC
        {
            get
            {
                if (EnsureSystemResources())
                    return GetNetworkMNC();

                return INVALID_CODE_DATA;
            }
        }

        /// <summary>
        /// Initializes a new instance of the PlatformTelephony class.
        /// </summary>
        public PlatformTelephony()
        {
            // Creation is deferred so that constructing this class never touches the native
            // engine.
            telephonyEngine = null;
        }

        /// <summary>
        /// Initializes telephony engine.
        /// </summary>
        public void Initialize()
        {
            if (EnsureSystemResources())
            {
                telephonyEngine.Initialize();
            }
        }

        /// <summary>
        /// Un-initializes telephony engine releasing all the resources.
        /// </summary>
        public void UnInitialize()
        {
            if (telephonyEngine != null)
            {
                // The engine is shut down and the reference dropped before collecting, so its
                // finalizer can run during WaitForPendingFinalizers.
                telephonyEngine.Shutdown();
                telephonyEngine = null;

                // null the reference and then collect.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Calls the factory again on every use while it keeps returning null.
        /// </summary>
        private bool EnsureSystemResources()
        {
            if (telephonyEngine == null)
            {
                telephonyEngine = Cellcore.Factory();
            }

            return !(telephonyEngine == null);
        }

        private string GetIMEI()
        {
            return telephonyEngine.GetIMEI();
        }

        private int GetNetworkMCC()
        {
            return telephonyEngine.GetNetworkMCC();
        }

        private int GetNetworkMNC()
        {
            return telephonyEngine.GetNetworkMNC();
        }

        private int GetMCC()
        {
            return telephonyEngine.GetHomeMCC();
        }

        private int GetMNC()
        {
            return telephonyEngine.GetHomeMNC();
        }
    }
}
