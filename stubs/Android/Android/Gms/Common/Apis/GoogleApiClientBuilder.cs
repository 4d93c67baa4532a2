// Stand-in for Google Play services' GoogleApiClient.Builder: the client connects at once (Play services are there) and
// tells its callbacks on the main thread.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common.Apis
{
    public class GoogleApiClientBuilder : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly List<IGoogleApiClientConnectionCallbacks> _callbacks = new List<IGoogleApiClientConnectionCallbacks>();
        private readonly List<IGoogleApiClientOnConnectionFailedListener> _failed = new List<IGoogleApiClientOnConnectionFailedListener>();

        public GoogleApiClientBuilder(Context context)
        {
            _context = context;
        }

        public GoogleApiClientBuilder AddApi(Api api)
        {
            return this;
        }

        public GoogleApiClientBuilder AddConnectionCallbacks(IGoogleApiClientConnectionCallbacks callbacks)
        {
            _callbacks.Add(callbacks);
            return this;
        }

        public GoogleApiClientBuilder AddOnConnectionFailedListener(IGoogleApiClientOnConnectionFailedListener listener)
        {
            _failed.Add(listener);
            return this;
        }

        public IGoogleApiClient Build()
        {
            return new Client(_callbacks.ToArray());
        }

        private sealed class Client : Java.Lang.Object, IGoogleApiClient
        {
            private readonly IGoogleApiClientConnectionCallbacks[] _callbacks;

            public Client(IGoogleApiClientConnectionCallbacks[] callbacks)
            {
                _callbacks = callbacks;
            }

            public bool IsConnected { get; private set; }

            public void Connect()
            {
                StandIn.Android.UiQueue.Post(() =>
                {
                    IsConnected = true;
                    foreach (var callback in _callbacks) callback.OnConnected(null);
                }, TimeSpan.Zero);
            }

            public void Disconnect()
            {
                IsConnected = false;
            }
        }
    }
}
