/*
 * Starts Google Play activity recognition and keeps the latest motion reading it reports. The
 * constructor builds and connects a Google API client and registers a MotionBroadcastReceiver for
 * the recognition broadcast action. When the client connects, OnConnected asks for updates through
 * a pending service intent and then drops the connection. Each broadcast the receiver gets becomes
 * a MotionReading, passed back through ChangeReading, and CurrentReading returns it.
 */
using System;
using Android.App;
using Android.Gms.Common;
using Android.Content;
using Nokia.Music.Features;
using Nokia.Music.Features.MotionMonitor;
using Android.Runtime;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Nokia.Music.Types;
using Android.OS;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Droid.Backgroundaudio.ClientSpecific;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    internal class GooglePlayListener : global::Java.Lang.Object, IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener, IGooglePlayServicesClientOnConnectionFailedListener
    {
        private PendingIntent _pIntent;
        private BroadcastReceiver _receiver;
        private IGoogleApiClient _googleApi;

        public MotionReading CurrentReading { get; private set; }
        public bool IsSupported { get; private set; }


        internal GooglePlayListener()
        {
            // Stays false if any step below throws, so callers can tell that no readings will
            // arrive; the error is only logged.
            IsSupported = false;
            try
            {
                _googleApi = new GoogleApiClientBuilder(Application.Context.ApplicationContext)
                                .AddApi(ActivityRecognition.Api)
                                .AddConnectionCallbacks(this)
                                .AddOnConnectionFailedListener(this)
                                .Build();
                // Connect returns before the connection is made; OnConnected or OnConnectionFailed
                // runs later.
                _googleApi.Connect();

                _receiver = new MotionBroadcastReceiver(this);
                var filter = new IntentFilter();
                filter.AddAction("ActivityDetection.ActivityRecognitionData");

                Application.Context.RegisterReceiver(_receiver, filter);
                IsSupported = true;
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Google play activity recoginition failed: {0}", ex.Message);
            }
        }

        #region IGoogleApiClientConnectionCallbacks impl

        public void OnConnected(Bundle connectionHint)
        {
            Intent intent = new Intent(Application.Context, Java.Lang.Class.FromType(typeof(ActivityRecognitionService)));
            _pIntent = PendingIntent.GetService(Application.Context, 0, intent, PendingIntentFlags.UpdateCurrent);
            // Asks for activity updates at a 1000 ms interval, delivered by starting the service
            // in the pending intent; UpdateCurrent reuses a matching pending intent and gives it
            // this intent's extras.
            ActivityRecognition.ActivityRecognitionApi.RequestActivityUpdates(_googleApi, 1000, _pIntent);

            _googleApi.Disconnect();
        }

        public void OnConnectionSuspended(int cause)
        {
        }

        public void OnDisconnected()
        {
            // Drops the client reference once it disconnects; nothing here reconnects it.
            _googleApi = null;
        }

        #endregion


        #region IGoogleApiClientOnConnectionFailedListener impl && IGooglePlayServicesClientOnConnectionFailedListener impl

        public void OnConnectionFailed(ConnectionResult result)
        {
        }

        #endregion


        /// <summary>
        /// Called by MotionBroadcastReceiver on each broadcast; the newest reading replaces the
        /// previous one.
        /// </summary>
        public void ChangeReading(MotionReading reading)
        {
            CurrentReading = reading;
        }
    }
}
