/*
 * Builds the "usermixes" view, whose two response slots are parsed from their "items" lists. One
 * becomes the recommended mixes and the other the ids of recommended mix groups.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Views
{
    public class UserMixesView : View
    {
        public List<Mix> RecommendedMixes { get; set; }
        public List<string> RecommendedMixGroupIds { get; set; }

        internal override string ViewPath
        {
            get { return "usermixes"; }
        }

        /// <summary>
        /// Parses each mix group token in full but keeps only its Id, which turns the group list
        /// into a list of strings.
        /// </summary>
        static readonly MusicClientCommand.JTokenConversionDelegate<string> StringToListConverter = (x, y) => MixGroup.FromJToken(x,y).Id;

        public UserMixesView()
        {
            SlotParseMappings = new Dictionary<string, Action<JToken>>(StringComparer.OrdinalIgnoreCase)
            {
                { "recommendedMixGroups", token => RecommendedMixGroupIds = ParseNamedList(token, StringToListConverter, "items") },
                { "recommendedMixes", token => RecommendedMixes = ParseNamedList(token, Mix.FromJTokenPrivate, "items") }
            };
        }
    }
}
