/*
 * Supplies the entertainment service API settings (an access token, a public domain, a secure
 * public domain and a preview value) by passing fixed string literals through the base class's
 * Process and caching each result in a field. Every getter follows the same pattern: the first
 * read processes and stores the value, and later reads return the stored string.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class EntertainmentServiceApiSettings : EnvironmentBase, IEntertainmentServiceApiSettings
    {
        /// <summary>
        /// Backing cache for AccessToken, null until the first read. The check is IsNullOrEmpty, so
        /// a null or empty result from Process is not kept and the next read calls Process again.
        /// </summary>
        private String _accessToken;

        public String AccessToken
        {
            get
            {
                if (String.IsNullOrEmpty(_accessToken))
                {
                    _accessToken = Process("ThuafWWHzbR+X8I5ma1fQI96MMpKbOe0RGuk5rvv3puYrG/bI0vFent5tJ9Busl9");
                }

                return _accessToken;
            }
        }

        private String _entertainmentDomainPublic;
        public String EntertainmentDomainPublic
        {
            get
            {
                if (String.IsNullOrEmpty(_entertainmentDomainPublic))
                {
                    _entertainmentDomainPublic = Process("c8zpUONVfx3PQNCN7tWjlxZjCPr4uMuqNn2YsQo9g6c=");
                }

                return _entertainmentDomainPublic;
            }
        }

        private String _entertainmentDomainSecurePublic;
        public String EntertainmentDomainSecurePublic
        {
            get
            {
                if (String.IsNullOrEmpty(_entertainmentDomainSecurePublic))
                {
                    _entertainmentDomainSecurePublic = Process("T0otm69LU+IFHERjeXSLz+FicOaFjb0vQQuNFqPsnHI=");
                }

                return _entertainmentDomainSecurePublic;
            }
        }

        /// <summary>
        /// Cache for Preview, filled on first read in the same way as the other fields; the field
        /// name keeps the property's casing.
        /// </summary>
        private String _Preview;
        public String Preview
        {
            get
            {
                if (String.IsNullOrEmpty(_Preview))
                {
                    _Preview = Process("BHYIPN/tjCfxhAl4gJhU+g==");
                }

                return _Preview;
            }
        }

    }
}
