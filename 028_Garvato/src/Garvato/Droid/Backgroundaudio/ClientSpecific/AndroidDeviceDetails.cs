using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.Telephony;
using GarvaTo.Droid.ClientSpecific;
using GarvaTo.Features;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;
using Android.Content.PM;
using System.Security.Cryptography;
using System.Text;
using Android.OS;
using Tasks = System.Threading.Tasks;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class AndroidDeviceDetails : IDeviceDetails, IDeviceNetworkInformation, INetworkStatus, IInitialisable
    {
        private readonly TelephonyManager _telephonyManager;
        private readonly ConnectivityManager _connectivityService;

        private string _advertisingId;

        private string _deviceIdentifier;
        public AndroidDeviceDetails(Context context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Device and network information.
            _telephonyManager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
            _connectivityService = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            _context = context;
            var receiver = NetworkStatusBroadcastReceiver.Start(context);
            receiver.NetworkStatusChanged += NetworkChanged;

            OSVersion = System.Environment.OSVersion.ToString();
        }

        private readonly Context _context;

        private void NetworkChanged(NetworkInfo e)
        {
            Logger.Info(this, "Network change triggered event.");
            NetworkConnectionStatusChanged.SafeInvoke(this, new EventArgs());
            var availableChanged = _isNetworkAvailableChanged;
            if (availableChanged != null)
            {
                availableChanged(IsNetworkAvailable);
            }
        }

        #region Device Network details

        public string Mnc
        {
            get
            {
                var mccMnc = _telephonyManager.SimOperator;
                if (!string.IsNullOrEmpty(mccMnc))
                {
                    return mccMnc.Substring(3);
                }

                return null;
            }
        }

        public string Mcc
        {
            get
            {
                var mccMnc = _telephonyManager.SimOperator;
                if (!string.IsNullOrEmpty(mccMnc))
                {
                    return mccMnc.Substring(0, 3);
                }

                return null;
            }
        }

        public bool DeviceIsCurrentlyRoaming
        {
            get
            {
                return _telephonyManager.IsNetworkRoaming;
            }
        }

        #endregion

        #region Mobile Network details

        public bool HasImei
        {
            get
            {
                return true;
            }
        }

        public string Imei
        {
            get
            {
                return _telephonyManager.DeviceId;
            }
        }

        public string ImsiHash
        {
            get
            {
                var imsi = _telephonyManager.SubscriberId;
                var imsiHash = string.Empty;

                if (!string.IsNullOrEmpty(imsi))
                {
                    var imsiBytes = Encoding.UTF8.GetBytes(imsi);
                    var crypto = new SHA1Managed();
                    var imsiHashBytes = crypto.ComputeHash(imsiBytes);
                    imsiHash = Convert.ToBase64String(imsiHashBytes);
                }

                return imsiHash;
            }
        }

        #endregion

		public string DeviceIdentifier
		{
			get
			{
				return _deviceIdentifier ?? Imei ?? Android.OS.Build.Serial ?? Guid.NewGuid().ToString();
			}
			set
			{
				_deviceIdentifier = value;
			}
		}

        public async Tasks.Task<string> GetAdvertisingId()
        {
            string googleAdId = null;

            // GetGoogleAdvertisingId causes issues when used on the core UI thread
            await Tasks.Task.Run(async () =>
            {
                googleAdId = await GetGoogleAdvertisingId();
            }).ConfigureAwait(false);

            // Note if GoogleAdvertisingId is null, we will use a random Guid instead
            if (string.IsNullOrEmpty(googleAdId))
            {
                if (string.IsNullOrEmpty(_advertisingId))
                {
                    _advertisingId = Guid.NewGuid().ToString();
                }

                return _advertisingId;
            }

            return googleAdId;
        }

        #region Device Description

        public bool IsNokiaDevice
        {
            get { return false; }
        }

        public bool IsSupportedDevice
        {
            get { return true; }
        }

        public string ManufacturerName
        {
            get { return Android.OS.Build.Manufacturer; }
        }

        public string ModelName
        {
            get { return Android.OS.Build.Model; }
        }

        public string CompleteDeviceName
        {
            get
            {
                var completeDeviceNameBuilder = new StringBuilder();
                completeDeviceNameBuilder.Append(ManufacturerName);
                completeDeviceNameBuilder.Append(" ");
                completeDeviceNameBuilder.Append(ModelName);

                return completeDeviceNameBuilder.ToString();
            }
        }
        #endregion

        public string CellularMobileOperator
        {
            get
            {
                return _telephonyManager.NetworkOperatorName;
            }
        }

        #region Device network details (private networks are NOT supported)

        public bool IsNetworkAvailable
        {
            get { return _connectivityService.ActiveNetworkInfo != null && _connectivityService.ActiveNetworkInfo.IsConnected; }
        }

        public ConnectionType NetworkConnectionType
        {
            get
            {
                var networkInfo = _connectivityService.ActiveNetworkInfo;
                if (networkInfo == null || !networkInfo.IsConnected)
                {
                    return ConnectionType.None;
                }

                switch (networkInfo.Type)
                {
                    case ConnectivityType.Wifi:
                        return ConnectionType.WiFi;
                    case ConnectivityType.Mobile:
                        return ConnectionType.Cellular;
                }

                return ConnectionType.Unknown;
            }
        }

        private Action<bool> _isNetworkAvailableChanged;

        public event Action<bool> IsNetworkAvailableChanged
        {
            add { _isNetworkAvailableChanged += value; }
            remove { _isNetworkAvailableChanged -= value; }
        }

        public bool IsCellularDataEnabled
        {
            get
            {
                var mobile = _connectivityService.GetNetworkInfo(ConnectivityType.Mobile);
                return mobile != null && mobile.IsAvailable;
            }
        }

        public bool IsCellularDataRoamingEnabled
        {
            get { return Android.Provider.Settings.Global.GetInt(_context.ContentResolver, Android.Provider.Settings.Global.DataRoaming, 0) != 0; }
        }

        public bool IsWiFiEnabled
        {
            get
            {
                var wifi = (Android.Net.Wifi.WifiManager)_context.GetSystemService(Context.WifiService);
                return wifi != null && wifi.IsWifiEnabled;
            }
        }

        /// <summary>The app store the app is distributed through on this platform.</summary>
        public string AppStoreName
        {
            get { return "Google Play"; }
        }

        /// <summary>True when the app came installed with the device (a system app).</summary>
        public bool Preload
        {
            get
            {
                var info = _context.PackageManager.GetApplicationInfo(_context.PackageName, 0);
                return info != null && (info.Flags & ApplicationInfoFlags.System) != 0;
            }
        }

        public string TimeZoneName
        {
            get { return Java.Util.TimeZone.Default.ID; }
        }

        public string Language
        {
            get { return Java.Util.Locale.Default.Language; }
        }

        #endregion

        public Dictionary<string, string> LoggingInfo
        {
            get
            {
                return new Dictionary<string, string>();
            }
        }

        public string OSVersion
        {
            get;
            private set;
        }

        public event EventHandler NetworkConnectionStatusChanged;

        private Tasks.Task<string> GetGoogleAdvertisingId()
        {
            try
            {
                var adData = Android.Gms.Ads.Identifier.AdvertisingIdClient.GetAdvertisingIdInfo(Android.App.Application.Context);
                if (!adData.IsLimitAdTrackingEnabled)
                {
                    return Tasks.Task.FromResult(adData.Id);
                }
            }
            catch (Java.Lang.IllegalStateException calledOnUIException)
            {
                throw new InvalidOperationException("Cannot call AdvertisingIdClient.GetAdvertisingIdInfo on UI thread", calledOnUIException);
            }
            catch (System.Exception)
            {
                // Google Play Services is not available, return null
            }

            return Tasks.Task.FromResult<string>(null);
        }

        /// <summary>
        /// No need to actually Initialise anything for this object
        /// </summary>
        public bool IsInitialised
        {
            get { return true; }
        }

        public Tasks.Task<bool> InitialiseAsync()
        {
            return Tasks.TaskUtility.NoOperation(true);
        }
    }
}
