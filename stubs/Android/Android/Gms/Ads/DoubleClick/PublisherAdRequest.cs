// Stand-in for Google Play services' PublisherAdRequest.
using System.Collections.Generic;

namespace Android.Gms.Ads.DoubleClick
{
    public class PublisherAdRequest : Java.Lang.Object
    {
        public IList<string> TestDevices { get; } = new List<string>();

        public class Builder : Java.Lang.Object
        {
            private readonly PublisherAdRequest _request = new PublisherAdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                _request.TestDevices.Add(deviceId);
                return this;
            }

            public Builder AddCustomTargeting(string key, string value)
            {
                return this;
            }

            public PublisherAdRequest Build()
            {
                return _request;
            }
        }
    }
}
