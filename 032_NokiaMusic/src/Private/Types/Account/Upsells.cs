using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Account
{
    /// <summary>
    /// The offerings the service wants up-sold, in order of preference.
    /// </summary>
    public sealed class Upsells
    {
        public Upsells()
        {
            Items = new List<UpsellOfferingItem>();
        }

        public List<UpsellOfferingItem> Items { get; set; }

        public static Upsells FromJToken(JToken token)
        {
            JArray items = token as JArray ?? (token != null && token.Type == JTokenType.Object ? token["items"] as JArray : null);
            return new Upsells
            {
                Items = items != null ? items.Select(UpsellOfferingItem.FromJToken).Where(i => i != null).ToList() : new List<UpsellOfferingItem>(),
            };
        }
    }
}
