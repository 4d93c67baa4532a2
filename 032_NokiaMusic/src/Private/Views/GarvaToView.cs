/*
 * Maps three slot names to mix and mix-group lists. No query parameters are added beyond those
 * from the base view, since CreateQueryParams is not overridden.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Internal;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    /// <summary>
    /// Requests the "garvato" view and parses featured stations and genre and category mix groups.
    /// </summary>
    public class GarvaToView : View
    {
        public GarvaToView()
        {
            // The slot keys differ from the property names, so "radioStations" fills
            // FeaturedRadioStations and "generalRadioGroups" fills CategoryRadioGroups.
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase) {
                { "radioStations", token => FeaturedRadioStations = ParseNamedList(token, Mix.FromJTokenPrivate, "items")},
                { "genreRadioGroups", token => GenreRadioGroups = ParseNamedList(token, MixGroup.FromJToken, "items")},
                { "generalRadioGroups", token => CategoryRadioGroups = ParseNamedList(token, MixGroup.FromJToken, "items")},
            };
        }

        public List<Mix> FeaturedRadioStations { get; set; }
        public List<MixGroup> GenreRadioGroups { get; set; }
        public List<MixGroup> CategoryRadioGroups { get; set; }

        internal override string ViewPath
        {
            get { return "garvato"; }
        }
    }
}
