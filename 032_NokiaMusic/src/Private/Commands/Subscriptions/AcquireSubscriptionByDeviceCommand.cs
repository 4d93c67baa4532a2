/*
 * Requests a subscription for a device. It keeps the parent's POST to the user's subscriptions
 * path and its response handling, but sends a device body in place of the offering body.
 */
namespace Nokia.Music.Private.Commands.Subscriptions
{
    using System;

    internal class AcquireSubscriptionByDeviceCommand : AcquireSubscriptionCommand
    {
        public string DeviceId { get; set; }

        internal override string ContentType
        {
            get { return "application/vnd.nokia.ent.device+json"; }
        }

        /// <summary>
        /// Replaces the parent body entirely, so OfferingId, paymentmodel and the platform fields
        /// are not sent; the body holds only type and the device id under ParamId.
        /// </summary>
        internal override string BuildRequestBody()
        {
            if (String.IsNullOrEmpty(this.DeviceId))
            {
                throw new ArgumentException("Device Id must be set");
            }

            var body = new Newtonsoft.Json.Linq.JObject();
            body.Add(new Newtonsoft.Json.Linq.JProperty("type", "device"));
            body.Add(new Newtonsoft.Json.Linq.JProperty(ParamId, this.DeviceId));

            return body.ToString();
        }
    }
}
