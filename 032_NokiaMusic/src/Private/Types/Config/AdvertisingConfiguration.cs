/*
 * Reads the settings for one ad placement from a named child of a configuration node and returns
 * null when that child is absent. The periods come straight from the JSON, and missing ones become
 * 0. The presentation delay is fixed at 5000 whatever the JSON holds. Triggers stays null unless a
 * "triggers" key exists.
 */
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Advertising;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Music.Private.Types.Config
{
    public class AdvertisingConfiguration
    {
        public List<AdTriggerType> Triggers { get; set; }

        public Int32 RefreshPeriod { get; set; }

        public Int32 AutoDismissPeriod { get; set; }

        public Int32 AdvertPresentationDelay { get; set; }

        public static AdvertisingConfiguration FromJToken(string advertisingType, JToken item)
        {
            AdvertisingConfiguration config = null;
            var node = item[advertisingType];

            if (node != null)
            {
                config = new AdvertisingConfiguration
                {
                    RefreshPeriod = node.Value<Int32>("refreshperiod"),
                    AutoDismissPeriod = node.Value<Int32>("autodismissperiod"),
                    AdvertPresentationDelay = 5 * 1000
                };

                if (node["triggers"] != null)
                {
                    config.Triggers = AdvertisingConfiguration.ParseArray(node, "triggers");
                }
            }

            return config;
        }

        /// <example>Sample array /// <code>{ "triggers": [ "playmix", "pausemix", "skipmix" ] }</code></example>
        private static List<AdTriggerType> ParseArray(JToken item, string jsonField)
        {
            List<AdTriggerType> triggers = new List<AdTriggerType>();
            var rawArray = item.Value<JArray>(jsonField);
            // Null or empty entries are skipped. Every other string is passed to
            // ParseHelper.ParseEnumOrDefault with PlayMix as the default, so for the sample the
            // list holds three triggers in array order.
            foreach (var trigger in from field in rawArray select field.Value<string>() into triggerAsString where !string.IsNullOrEmpty(triggerAsString) select ParseHelper.ParseEnumOrDefault(triggerAsString, AdTriggerType.PlayMix))
            {
                triggers.Add(trigger);
            }

            return triggers;
        }
    }
}
