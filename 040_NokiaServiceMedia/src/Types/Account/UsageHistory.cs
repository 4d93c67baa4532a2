namespace Nokia.Service.Media.Types.Account
{
    using System;
    using System.Linq;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Contains usage history of the tracks.
    /// </summary>
    public class UsageHistory
    {
        /// <summary>
        /// Gets or sets the date added.
        /// </summary>
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// Gets or sets the redownloads.
        /// </summary>
        public int Redownloads { get; set; }

        /// <summary>
        /// Parses the response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>Returns UsageHistory instance.</returns>
        public static UsageHistory Parse(JObject response)
        {
            // Only the first history entry is read. An empty array gives null; a missing
            // "usagehistory" key makes usageArray null and Any throws.
            JArray usageArray = response.Value<JArray>("usagehistory");
            if (usageArray.Any())
            {
                var usageToken = usageArray[0];
                var usage = new UsageHistory
                {
                    DateAdded = usageToken.Value<DateTime>("dateadded"), 
                    Redownloads = usageToken.Value<int>("redownloads")
                };
                return usage;
            }

            return null;
        }
    }
}
