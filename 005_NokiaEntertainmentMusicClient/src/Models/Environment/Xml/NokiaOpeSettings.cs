/*
 * Holds the service domain and two client service ids, one of them named for credit cards. Each is
 * created on first read by passing a fixed string literal to Process and then kept in its field.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class NokiaOpeSettings : EnvironmentBase, INokiaOpeSettings
    {
        private string _ServiceDomain;
        public string ServiceDomain
        {
            get
            {
                if (string.IsNullOrEmpty(_ServiceDomain))
                {
                    _ServiceDomain = Process("OXJQ/Wua1jpSM7z4XQURIMSRQBf0pY923uQNhK3Cv8M=");
                }

                return _ServiceDomain;
            }
        }

        private string _ClientServiceID;
        public string ClientServiceID
        {
            get
            {
                if (string.IsNullOrEmpty(_ClientServiceID))
                {
                    _ClientServiceID = Process("7klKMv1jCOsHPSKEnexXIg==");
                }

                return _ClientServiceID;
            }
        }

        /// <summary>
        /// Independent of ClientServiceID: the two ids come from different literals and are cached
        /// separately, so reading one leaves the other unprocessed.
        /// </summary>
        private string _CreditCardClientServiceID;
        public string CreditCardClientServiceID
        {
            get
            {
                if (string.IsNullOrEmpty(_CreditCardClientServiceID))
                {
                    _CreditCardClientServiceID = Process("CQUg72+2wU6UsfnXztULUq52RxJLz++rYpfFRNNGOKo=");
                }

                return _CreditCardClientServiceID;
            }
        }
    }
}
