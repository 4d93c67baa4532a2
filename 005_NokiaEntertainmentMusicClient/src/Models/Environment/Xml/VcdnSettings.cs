/*
 * Provides a single base URL, computed by Process from a fixed string literal the first time
 * BaseUrl is read and returned from _baseUrl on every later read.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class VcdnSettings : EnvironmentBase, IVcdnSettings
    {
        private string _baseUrl;

        public string BaseUrl
        {
            get
            {
                if (String.IsNullOrEmpty(_baseUrl))
                {
                    _baseUrl = Process("cgovtWAy89YtVqfZKnK8kxNuFBJkfqt6Adr1hubRlWXIG+6vPuT0Lru0lBwCaBBaf+K8qI3MLFM4PI0Nft/wyQ==");
                }

                return _baseUrl;
            }
        }
    }
}
