using System;
using Nokia.Music.Private.Commands.Custom;

namespace Nokia.Music.Features.Advertising
{
    /// <summary>
    /// This is to dispatch tracking event requests.
    /// </summary>
    public class TrackingEventRequestHandler : ExternalRequestBase
    {
        /// <summary>
        /// Stays null until SetTrackingUri is called, so that call must come before the request is
        /// dispatched.
        /// </summary>
        private Uri _trackingUri;

        /// <summary>
        /// Gets the tracking request API URL.
        /// The existing MusicClient cannot construct a valid request URL from
        /// the ad URL in the response, so we just give it the fully formatted
        /// URL here.
        /// </summary>
        public override Uri FullRequestUri
        {
            get { return this._trackingUri; }
        }

        /// <summary>
        /// Tells the TrackingEventRequestHandler which URI to use for the
        /// tracking request.
        /// </summary>
        public void SetTrackingUri(Uri trackingUri)
        {
            // Each request takes the tracking URL carried by one advert, because the handler has
            // no fixed endpoint.
            this._trackingUri = trackingUri;
        }

        /// <summary>
        /// The return value of the tracking request isn't important.
        /// </summary>
        protected override void HandleResponse(Response<string> response)
        {
        }
    }
}
