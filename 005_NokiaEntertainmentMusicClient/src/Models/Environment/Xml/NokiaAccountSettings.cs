/*
 * Supplies account sign-in settings: environment, consumer key and secret, realm, support URL,
 * service id and server. Each one is resolved lazily from a fixed string literal via Process.
 * Every property has its own backing field, and reading one property never processes the others.
 * The cost of Process is therefore paid once per property, on its first access. The class holds no
 * other state, and no getter depends on another.
 */
using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal sealed class NokiaAccountSettings : EnvironmentBase, INokiaAccountSettings
    {
        /// <summary>
        /// Starts null and is filled by the first read of Environment.
        /// </summary>
        private string _environment;

        public string Environment
        {
            get
            {
                if (String.IsNullOrEmpty(_environment))
                {
                    _environment = Process("Qe+xElLhGl7lPSbHn0vdGg==");
                }

                return _environment;
            }
        }

        private string _consumerKey;
        public string ConsumerKey
        {
            get
            {
                if (String.IsNullOrEmpty(_consumerKey))
                {
                    _consumerKey = Process("sYSQUPCnOrb2HiynKIT2FeVvKvtOgs4lD/QvT3pVD9jyR6zl9b+vtUp06g3zcNJi");
                }

                return _consumerKey;
            }
        }

        /// <summary>
        /// ConsumerSecret follows the same lazy rule as ConsumerKey, but the two are separate
        /// reads, so using both calls Process twice on first use.
        /// </summary>
        private string _consumerSecret;
        public string ConsumerSecret
        {
            get
            {
                if (String.IsNullOrEmpty(_consumerSecret))
                {
                    _consumerSecret = Process("McVSxc90i5unbNT/SbRTIG3USgxiUMfrKadwCdoIISHeJ6AG312k3Cs+hHKRyJKIKIq0O41gBQz1zJcr8wKKdjPB14c09MHUA0HkiF8jfj8=");
                }

                return _consumerSecret;
            }
        }

        private string _realm;
        public string Realm
        {
            get
            {
                if (String.IsNullOrEmpty(_realm))
                {
                    _realm = Process("5p8CT0EHrXluIVlXFbbX2l/Dyh+Wa3dmGgTC3R3P1U0=");
                }

                return _realm;
            }
        }

        private string _supportUrl;
        public string SupportUrl
        {
            get
            {
                if (String.IsNullOrEmpty(_supportUrl))
                {
                    _supportUrl = Process("/Gsdsn3DdhqovlxUBu/DnC3cHmKE1QJNAKAe86My4VEohpsXJ5BXwOt4RjLwZzK+");
                }

                return _supportUrl;
            }
        }

        private string _noaServiceId;
        public string NoaServiceId
        {
            get
            {
                if (String.IsNullOrEmpty(_noaServiceId))
                {
                    _noaServiceId = Process("EgQfyrumtln9b8xUrXk7ZQ==");
                }

                return _noaServiceId;
            }
        }

        /// <summary>
        /// This field and its getter use the lowercase string alias, which is the same type as the
        /// String used elsewhere in the class.
        /// </summary>
        private string _NoaServer;
        public string NoaServer
        {
            get
            {
                if (string.IsNullOrEmpty(_NoaServer))
                {
                    _NoaServer = Process("yo+ysbl01dVutuxxtJH8/g==");
                }

                return _NoaServer;
            }
        }
   }
}
