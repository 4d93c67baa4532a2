/*
 * Supplies the app's identity to shared code: the assembly version, a fixed identifier and client
 * type, and a browser-like user agent built from the OS version and device model. OsVersion and
 * ModelName each keep their first stored value and ignore later sets.
 */
using System;
using System.Globalization;
using System.Reflection;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Types;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public sealed class ClientDetails : IClientDetails
    {
        private const string UserAgentTemplate = "Mozilla/5.0 (Linux; {0}; {1} Build/KOT49H) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/30.0.0.0 Mobile Safari/537.36";
        private const string DefaultModelName = "Nexus 4";
        private string _model;
        private string _osVersion;

        public string Version
        {
            get
            {
                return new AssemblyName(GetType().GetTypeInfo().Assembly.FullName).Version.ToString();
            }
        }

        public string Identifier
        {
            get
            {
                return "GarvaTo-Droid";
            }
        }

        public string UserAgent
        {
            get
            {
                string osname = string.Format(UserAgentTemplate, OsVersion, ModelName);
                string baseUa = string.Format(CultureInfo.InvariantCulture, "{0} {1}/{2}", osname, Identifier, Version);
                return string.Format(CultureInfo.InvariantCulture, baseUa);
            }
        }

        public UserEventClientType ClientType
        {
            get
            {
                return UserEventClientType.Mixr;
            }
        }

        public string OsVersion
        {
            get
            {
                return _osVersion;
            }

            set
            {
                if (string.IsNullOrEmpty(_osVersion))
                {
                    // The prefix is added even for a null value, giving "Android " followed by
                    // nothing, and that locks the property.
                    _osVersion = string.Format("Android {0}", value);
                }
            }
        }

        public string ModelName
        {
            get
            {
                return _model;
            }

            set
            {
                if (string.IsNullOrEmpty(_model))
                {
                    _model = string.IsNullOrEmpty(value) ? DefaultModelName : value;
                }
            }
        }
    }
}
