using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Commands.Inbox;
using Nokia.Music.Types;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public sealed class BackgroundClientDetails : IClientDetails
    {
        /// <summary>
        /// {0} is the OS version, such as "Android 4.4", and {1} is the model name.
        /// </summary>
        private const string UserAgentTemplate =
            "Mozilla/5.0 (Linux; {0}; {1} Build/KOT49H) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/30.0.0.0 Mobile Safari/537.36";

        private const string DefaultModelName = "Nexus 4";

        private string _model;
        private string _osVersion;

        /// <summary>
        /// Read from the assembly name on every call.
        /// </summary>
        public string Version { get { return new AssemblyName(GetType().GetTypeInfo().Assembly.FullName).Version.ToString(); } }

        public string Identifier { get { return "GarvaTo-Droid-BAP"; } }

        public string UserAgent
        {
            get
            {
                var prefix = String.Format(UserAgentTemplate, OsVersion, ModelName);
                var userAgent = String.Format(CultureInfo.InvariantCulture, "{0} {1}/{2}",
                    prefix, Identifier, Version);

                return String.Format(CultureInfo.InvariantCulture, userAgent);
            }
        }

        public UserEventClientType ClientType { get { return UserEventClientType.GarvaToAndroidBAP; } }

        public string OsVersion
        {
            get { return _osVersion; }

            set
            {
                // Don't allow the OS version and device model to be changed after they're set. 
                // We don't want to include them in the useragent if they're hardcoded in IL.
                if (string.IsNullOrEmpty(_osVersion))
                {
                    // Only the first value sticks: "4.4" becomes "Android 4.4". A null first value
                    // still stores "Android ", which locks the field.
                    _osVersion = string.Format("Android {0}", value);
                }
            }
        }

        public string ModelName
        {
            get { return _model; }

            set
            {
                // Don't allow the OS version and device model to be changed after they're set. 
                // We don't want to include them in the useragent if they're hardcoded in IL.
                if (string.IsNullOrEmpty(_model))
                {
                    // A null or empty first value falls back to "Nexus 4" and also locks the
                    // field.
                    _model = !string.IsNullOrEmpty(value) ? value : DefaultModelName;
                }
            }
        }

        public Platform Platform { get { return Platform.GarvaToAndroidBAP; } }

        public bool IsLowMemoryDevice { get { return false; } }

        public bool IsBackgroundProcess { get { return true;  } }
    }
}
