/*
 * Reports app startup and named events to MobileAppTracking and to Facebook app events on Android.
 * Both public methods first await the base class's InitialiseAsync, and InitialiseCore sets up
 * both SDKs, passes on the advertising ID and creates the Facebook logger that LogEvent depends
 * on.
 */
using Android.Content;
using GarvaTo.Features;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities;
using MobileAppTracking;
using System.Threading.Tasks;
using Xamarin.Facebook;
using Xamarin.Facebook.AppEvents;
using Logger = GarvaTo.Features.Utilities.Logging.Logger;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public class AdTracker : InitialisableLockBase, IAdTracker
    {
        private readonly IDeviceDetails _deviceDetails;
        private readonly Context _context;
        private IMATDeeplinkListener _listener;
        private AppEventsLogger _logger;

        public AdTracker(IDispatcher dispatcher, Context context, IDeviceDetails deviceDetails, IMATDeeplinkListener listener = null)
            : base(dispatcher)
        {
            _deviceDetails = deviceDetails;
            _context = context;
            _listener = listener;
        }

        public async Task LogStartup()
        {
            await InitialiseAsync();

            MobileAppTracker.Instance.MeasureSession();

            // The listener is optional in the constructor, so the deferred deeplink check is
            // skipped when none was given.
            if (_listener != null)
            {
                MobileAppTracker.Instance.CheckForDeferredDeeplink(_listener);
            }
            AppEventsLogger.ActivateApp(_context);
        }

        public async Task LogEvent(string eventName)
        {
            await InitialiseAsync();

            MobileAppTracker.Instance.MeasureEvent(eventName);
            // The logger stays null when the Facebook SDK did not report itself initialised or
            // creating the logger threw.
            if (_logger != null)
            {
                // Always logs this fixed Facebook event name, whatever eventName holds.
                _logger.LogEvent("fb_mobile_content_view");
            }
        }

        protected override async Task<bool> InitialiseCore()
        {
            MobileAppTracker.Init(_context, "YOUR_ADVERTISER_ID", "YOUR_CONVERSION_KEY");
            MobileAppTracker.Instance.PackageName = _context.PackageName;
            FacebookSdk.SdkInitialize(_context);

            var adId = await _deviceDetails.GetAdvertisingId();
            // A null or empty advertising ID is not passed to the tracker.
            if (!string.IsNullOrEmpty(adId))
            {
                MobileAppTracker.Instance.SetGoogleAdvertisingId(adId, false);
            }

            // Bug in FB's init code can cause it to fail and not set up the initialised property.
            try
            {
                if (FacebookSdk.IsInitialized)
                {
                    _logger = AppEventsLogger.NewLogger(_context);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Debug(this, "Error initializing facebook sdk: {0}", ex.ToString());
            }

            // Returns true even when the Facebook logger could not be created.
            return true;
        }
    }
}
