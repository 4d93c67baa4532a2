/*
 * Requests groups of mixes. MixCount, GroupType and ShowFeaturedArtists are turned into query
 * parameters. The single "radioStationGroupedMixes" slot is handled by ParseMixGroups, which
 * rebuilds MixGroups from the slot's "items" array.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;
using Nokia.Music.Private.Types.Views;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    public class GroupedMixesView : View
    {
        public GroupedMixesView()
        {
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                { "radioStationGroupedMixes", ParseMixGroups },
            };
        }

        public int MixCount { get; set; }
        public GroupType GroupType { get; set; }
        public IList<MixGroup> MixGroups { get; set; }
        public bool ShowFeaturedArtists { get; set; }

        internal override string ViewPath
        {
            get { return "groupedmixes"; }
        }

        internal override List<KeyValuePair<string, string>> CreateQueryParams()
        {
            var queryParams = base.CreateQueryParams();
            // The "ll-radiostationlist" key is always sent. A MixCount of 0, which is also the
            // unset default, becomes "3"; for example, MixCount 5 sends "5", and any other value
            // is passed through unchanged.
            queryParams.Add("ll-radiostationlist", MixCount == 0 ? "3" : MixCount.ToString());
            string groupType = null;
            // Any GroupType other than the two handled cases leaves groupType null, so
            // AddIfNotNull later omits "radiostationgroup".
            switch (GroupType)
            {
                case GroupType.GeneralRadioStation:
                    groupType = "GeneralRadioStationGroup";
                    break;
                case GroupType.GenreRadioStation:
                    groupType = "GenreRadioStationGroup";
                    break;
            }

            if (ShowFeaturedArtists)
            {
                queryParams.Add(new KeyValuePair<string, string>("view", "limitedlisttopftartists"));
            }

            queryParams.AddIfNotNull("radiostationgroup", groupType);
            return queryParams;
        }

        /// <summary>
        /// Each call replaces MixGroups with a new list, so earlier results are not kept. Each
        /// group is built with FromJTokenPrivate, in the same order as the array.
        /// </summary>
        private void ParseMixGroups(JToken item)
        {
            var array = item.Value<JArray>("items");
            MixGroups = new List<MixGroup>();
            foreach (var token in array)
            {
                MixGroups.Add(MixGroup.FromJTokenPrivate(token));
            }
        }
    }
}
