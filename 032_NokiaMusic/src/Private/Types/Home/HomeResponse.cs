using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal;

namespace Nokia.Music.Private.Types.Home
{
    /// <summary>
    /// The home screen the service returns: its tiles, in order, and when it was built.
    /// </summary>
    public sealed class HomeResponse
    {
        public HomeResponse()
        {
            Items = new List<HomeItem>();
        }

        public List<HomeItem> Items { get; set; }

        public DateTime Timestamp { get; set; }

        public static HomeResponse FromJToken(JToken item, IMusicClientSettings settings)
        {
            HomeResponse response = new HomeResponse();
            if (item == null)
            {
                return response;
            }

            response.Timestamp = item.Value<DateTime?>("timestamp") ?? DateTime.MinValue;
            JArray items = item["items"] as JArray;
            if (items != null)
            {
                response.Items = items.Select(i => HomeItem.FromJToken(i, settings)).Where(i => i != null).ToList();
            }

            return response;
        }
    }
}
