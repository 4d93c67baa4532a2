// Stand-in for the music service: the paging every list answer carries.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// Cuts a list to the page asked for (startindex, itemsperpage; maxitems where a call takes
    /// that instead) and writes {"items": [...], "paging": {...}}.
    /// </summary>
    public static class Paging
    {
        public const int DefaultItemsPerPage = 10;

        public static JObject Page(ServiceRequest request, IEnumerable<JToken> items)
        {
            var all = items.ToList();
            var start = request.Int("startindex", 0);
            var count = request.Int("itemsperpage", request.Int("maxitems", DefaultItemsPerPage));
            if (start < 0)
            {
                start = 0;
            }

            if (count < 0)
            {
                count = 0;
            }

            var page = all.Skip(start).Take(count).ToList();
            return new JObject
            {
                { "items", new JArray(page) },
                { "paging", new JObject { { "startindex", start }, { "itemsperpage", count }, { "total", all.Count } } }
            };
        }
    }
}
