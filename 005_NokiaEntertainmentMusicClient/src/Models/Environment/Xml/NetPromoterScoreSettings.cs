/*
 * Provides the Net Promoter Score id, base URL and source id, each produced on first read by
 * running a fixed string literal through Process and then cached in its backing field.
 */
using System;
using System.Xml.Serialization;
using Nokia.Entertainment.Music.Client.Models.NetPromoterScore;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class NetPromoterScoreSettings : EnvironmentBase, INetPromoterScoreSettings
    {
        /// <summary>
        /// Cached result for Id. A null or empty value counts as not yet loaded, so such a result
        /// is recomputed on every read.
        /// </summary>
        private String _id;
        public String Id
        {
            get
            {
                if (String.IsNullOrEmpty(_id))
                {
                    _id = Process("XEjogVsjQ3lCitv47Ha3uw==");
                }

                return _id;
            }
        }

        private String _baseUrl;
        public String BaseUrl
        {
            get
            {
                if (String.IsNullOrEmpty(_baseUrl))
                {
                    _baseUrl = Process("ZwxsgKXsuet97IdoSdNMXf9/ZJcxD588GQwJ1lB8A0Q=");
                }

                return _baseUrl;
            }
        }

        private String _sourceId;
        public String SourceId
        {
            get
            {
                if (String.IsNullOrEmpty(_sourceId))
                {
                    _sourceId = Process("fbrl2uAs/dFq2hz104/XPgaVI5pjYubOHPFad1lrwev8XGiIhHWLklCpvMyhL368");
                }

                return _sourceId;
            }
        }

    }
}
