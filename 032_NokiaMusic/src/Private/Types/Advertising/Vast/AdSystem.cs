/*
 * Holds the ad system name and version read from a VAST JSON node. FromJToken returns null when
 * the node is absent, so callers must check the result before reading Value or Version.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Music.Private.Types.Advertising.Vast
{
    public class AdSystem
    {
        private AdSystem() { }

        public string Value { get; private set; }

        public string Version { get; private set; }

        public static AdSystem FromJToken(JToken advertSystem)
        {
            if (advertSystem != null)
            {
                return new AdSystem 
                {
                    Value = advertSystem.Value<string>("value"),
                    Version = advertSystem.Value<string>("version")
                };
            }

            return null;
        }
    }
}
