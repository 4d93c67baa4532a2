using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Advertising;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Commands.Advertising
{
    /// <summary>
    /// The command to get ads.
    /// </summary>
    internal sealed class GetAdsCommand : JsonMusicClientCommand<ListResponse<Ad>>
    {
        /// <summary>
        /// A constant that defines the array name for the ads
        /// </summary>
        private const string ArrayNameAds = "ads";

        #region Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the ad type.
        /// </summary>
        public AdType AdType { get; set; }

        /// <summary>
        /// Gets or sets the trigger type.
        /// </summary>
        public AdTriggerType Trigger { get; set; }

        /// <summary>
        /// Gets or sets the ad count.
        /// </summary>
        public int? Count { get; set; }

        /// <summary>
        /// Gets or sets the location's latitude.
        /// </summary>
        public double? Latitude { get; set; }

        /// <summary>
        /// Gets or sets the location's longitude.
        /// </summary>
        public double? Longitude { get; set; }

        /// <summary>
        /// Gets or sets the ad width.
        /// </summary>
        public int? Width { get; set; }

        /// <summary>
        /// Gets or sets the ad height.
        /// </summary>
        public int? Height { get; set; }

        /// <summary>
        /// Gets or sets the mix Id.
        /// </summary>
        public string MixId { get; set; }

        /// <summary>
        /// Gets or sets the mobile country code.
        /// </summary>
        public int? Mcc { get; set; }

        /// <summary>
        /// Gets or sets the mobile network code.
        /// </summary>
        public int? Mnc { get; set; }

        /// <summary>
        /// Gets or sets the android aId.
        /// </summary>
        public string AndroidAId { get; set; }

        /// <summary>
        /// Gets or sets the android Id.
        /// </summary>
        public string AndroidId { get; set; }

        /// <summary>
        /// Gets or sets the idfa.
        /// </summary>
        public string Idfa { get; set; }

        /// <summary>
        /// Gets or sets the waId.
        /// </summary>
        public string Waid { get; set; }

        /// <summary>
        /// Gets or sets the wuId.
        /// </summary>
        public string Wuid { get; set; }

        /// <summary>
        /// Gets or sets the mode of ad playback.
        /// </summary>
        public AdPlayMode PlayMode { get; set; }

        /// <summary>
        /// Gets or sets the device manufacturer.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the device model.
        /// </summary>
        public string Model { get; set; }
        
        /// <summary>
        /// Gets or sets the client platform.
        /// </summary>
        public Nokia.Music.Types.Platform Platform { get; set; }
        #endregion
        /// <summary>
        /// Gets the format of the uri. i.e. Json, xml.
        /// </summary>
        internal override string ContentType
        {
            get { return "application/vnd.nokia.ent.adlist+json"; }
        }

        /// <summary>
        /// Method used to append Uri path
        /// </summary>
        /// <param name="uri">Uri to be appended.</param>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // Check if UserId is set, if not throw exception
            if (String.IsNullOrEmpty(this.UserId))
            {
                // UserId is required in the path; requests fail early here instead of asking for
                // "users//ads".
                throw new InvalidOperationException("Cannot build the request URL without a valid UserId");
            }

            uri.AppendFormat("users/{0}/ads", this.UserId);
        }
 
        /// <summary>
        /// Creates a collection of key/value pairs from properties.
        /// </summary>
        /// <returns>Returns a collection of Key/Value pairs from the properties.</returns>
        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // Ad type, trigger and platform are always sent, even at their enum defaults, as
            // lowercase names.
            var queryParms = new List<KeyValuePair<string, string>>() 
            {
                new KeyValuePair<string, string>("adtype", this.AdType.ToString().ToLowerInvariant()),
                new KeyValuePair<string, string>("trigger", this.Trigger.ToString().ToLowerInvariant()),
                new KeyValuePair<string, string>("platform", this.Platform.ToString().ToLowerInvariant())
            };

            // The Id property is sent under the name "opaqueid".
            if (this.Id != null)
            {
                var parm = new KeyValuePair<string, string>("opaqueid", this.Id);
                queryParms.Add(parm);
            }

            // Integer values use the current culture's ToString, while latitude and longitude use
            // the invariant culture so the decimal separator is always a dot, e.g. 51.5 and not
            // 51,5.
            if (this.Count != null)
            {
                var parm = new KeyValuePair<string, string>("count", this.Count.Value.ToString());
                queryParms.Add(parm);
            }

            if (this.Latitude != null)
            {
                var parm = new KeyValuePair<string, string>("lat", this.Latitude.Value.ToString(CultureInfo.InvariantCulture));
                queryParms.Add(parm);
            }

            if (this.Longitude != null)
            {
                var parm = new KeyValuePair<string, string>("long", this.Longitude.Value.ToString(CultureInfo.InvariantCulture));
                queryParms.Add(parm);
            }

            if (this.Width != null)
            {
                var parm = new KeyValuePair<string, string>("w", this.Width.Value.ToString());
                queryParms.Add(parm);
            }

            if (this.Height != null)
            {
                var parm = new KeyValuePair<string, string>("h", this.Height.Value.ToString());
                queryParms.Add(parm);
            }

            if (!string.IsNullOrEmpty(this.MixId))
            {
                var parm = new KeyValuePair<string, string>("mixid", this.MixId);
                queryParms.Add(parm);
            }
            
            if (this.Mcc != null)
            {
                var parm = new KeyValuePair<string, string>("mcc", this.Mcc.Value.ToString());
                queryParms.Add(parm);
            }

            if (this.Mnc != null)
            {
                var parm = new KeyValuePair<string, string>("mnc", this.Mnc.Value.ToString());
                queryParms.Add(parm);
            }

            // String values are added only when non-null, so an empty string is still sent as an
            // empty parameter.
            if (this.Manufacturer != null)
            {
                var parm = new KeyValuePair<string, string>("manufacturer", this.Manufacturer);
                queryParms.Add(parm);
            }

            if (this.Model != null)
            {
                var parm = new KeyValuePair<string, string>("model", this.Model);
                queryParms.Add(parm);
            }

            if (this.Idfa != null)
            {
                var parm = new KeyValuePair<string, string>("idfa", this.Idfa);
                queryParms.Add(parm);
            }

            if (this.AndroidAId != null)
            {
                var parm = new KeyValuePair<string, string>("androidaid", this.AndroidAId);
                queryParms.Add(parm);
            }

            if (this.AndroidId != null)
            {
                var parm = new KeyValuePair<string, string>("androidid", this.AndroidId);
                queryParms.Add(parm);
            }

            if (this.Waid != null)
            {
                var parm = new KeyValuePair<string, string>("waid", this.Waid);
                queryParms.Add(parm);
            }

            if (this.Wuid != null)
            {
                var parm = new KeyValuePair<string, string>("wuid", this.Wuid);
                queryParms.Add(parm);
            }

            // The play mode is always appended, and always last.
            queryParms.Add(new KeyValuePair<string, string>("playmode", this.PlayMode.ToString().ToLowerInvariant()));

            return queryParms;
        }

        /// <summary>
        /// Processes the JsonObject response and casts data to a strongly typed object,
        /// which is then returned to subscriber as response.Data.
        /// </summary>
        /// <param name="rawResponse">JsonObject response</param>
        /// <returns>Strongly type object, populated by appropriate data extracted from jsonObject.</returns>
        internal override ListResponse<Ad> HandleRawResponse(Response<JObject> rawResponse)
        {
            // The ads are read from the array named "ads".
            return this.ListItemResponseHandler(rawResponse, GetAdsCommand.ArrayNameAds, Ad.FromJToken);
        }
    }
}
