using System;
using Nokia.Music.Private.Commands.Custom;
using Nokia.Music;

namespace GarvaTo.Features.Advertising
{
    /// <summary>
    /// Fires a tracking URL and discards the body; SetTrackingUri must be called before the request
    /// runs.
    /// </summary>
    public class TrackingEventRequestHandler : ExternalRequestBase
    {
        private Uri _trackingUri;
        public override Uri FullRequestUri
        {
            get { return _trackingUri; }
        }

        public void SetTrackingUri(Uri trackingUri)
        {
            _trackingUri = trackingUri;
        }

        protected override void HandleResponse(Response<string> response)
        {
            //No need to parse a result from a tracking event - so do nothing...
        }
    }
}
