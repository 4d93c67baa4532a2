/*
 * Builds the "adparams" JSON object that goes with an ad request and attaches it to a JObject the
 * caller supplies. Callers set the properties first and then call WriteTo. The method always
 * writes the identifier, trigger and platform. It adds each optional value only when that value
 * has been set, so unset fields are left out of the output rather than written as null.
 */
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;
using System;
using System.Globalization;

namespace Nokia.Music.Private.Types.Advertising
{
    public sealed class AdParams
    {
        public string AdvertisingId { get; set; }

        /// <summary>
        /// Trigger and Platform are sent as their lowercased enum names, so AdTriggerType.PlayMix
        /// is written as "playmix".
        /// </summary>
        public AdTriggerType Trigger { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public int? Width { get; set; }

        public int? Height { get; set; }

        public int? Mcc { get; set; }

        public int? Mnc { get; set; }

        public string AndroidAId { get; set; }

        public string AndroidId { get; set; }

        public string Idfa { get; set; }

        public string Waid { get; set; }

        public string Wuid { get; set; }

        public string Mode { get; set; }

        public string Model { get; set; }

        public string Manufacturer { get; set; }

        public Platform Platform { get; set; }

        /// <summary>
        /// Adds the built object to the response under "adparams". JObject.Add throws if the
        /// response already has a property of that name, so calling this twice on the same response
        /// fails.
        /// </summary>
        public void WriteTo(JObject response)
        {
            var advertParams = new JObject();
            advertParams.Add("opaqueid", AdvertisingId);
            advertParams.Add("trigger", Trigger.ToString().ToLower());
            advertParams.Add("platform", Platform.ToString().ToLower());

            if (Latitude != null)
            {
                // Numbers are sent as strings formatted with the invariant culture, so 28.5 is
                // written as "28.5".
                advertParams.Add("lat", Latitude.Value.ToString(CultureInfo.InvariantCulture));
            }

            if (Longitude != null)
            {
                advertParams.Add("long", Longitude.Value.ToString(CultureInfo.InvariantCulture));
            }

            // Integer values such as Width, Height, Mcc and Mnc are also sent as strings, so a
            // width of 320 becomes "320" rather than a JSON number.
            if (Width != null)
            {
                advertParams.Add("w", Width.Value.ToString());
            }

            if (Height != null)
            {
                advertParams.Add("h", Height.Value.ToString());
            }

            if (Mcc != null)
            {
                advertParams.Add("mcc", Mcc.Value.ToString());
            }

            if (Mnc != null)
            {
                advertParams.Add("mnc", Mnc.Value.ToString());
            }

            // String fields are checked only for null, so an empty string is still written, as an
            // empty value.
            if (Manufacturer != null)
            {
                advertParams.Add("manufacturer", Manufacturer);
            }

            if (Model != null)
            {
                advertParams.Add("model", Model);
            }

            if (Mode != null)
            {
                advertParams.Add("mode", Mode);
            }

            if (Idfa != null)
            {
                advertParams.Add("idfa", Idfa);
            }

            if (AndroidAId != null)
            {
                advertParams.Add("androidaid", AndroidAId);
            }

            if (AndroidId != null)
            {
                advertParams.Add("androidid", AndroidId);
            }

            if (Waid != null)
            {
                advertParams.Add("waid", Waid);
            }

            if (Wuid != null)
            {
                advertParams.Add("wuid", Wuid);
            }

            response.Add("adparams", advertParams);
        }
    }
}
