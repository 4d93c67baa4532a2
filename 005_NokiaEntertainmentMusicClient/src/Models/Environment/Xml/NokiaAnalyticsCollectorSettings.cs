/*
 * Exposes one analytics collector key, produced on first read by Process from a fixed string
 * literal and cached in _key. Later reads return the cached value without calling Process.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class NokiaAnalyticsCollectorSettings : EnvironmentBase, INokiaAnalyticsCollectorSettings
    {
        private String _key;
        public String Key
        {
            get
            {
                if (String.IsNullOrEmpty(_key))
                {
                    _key = Process("w3h9I82eO+Fbn2XfwzSBVWNtzxXQpbqo1s9sspIiuoc9ClSxRPfFcriT6NMFsjxm");
                }

                return _key;
            }
        }
    }
}
