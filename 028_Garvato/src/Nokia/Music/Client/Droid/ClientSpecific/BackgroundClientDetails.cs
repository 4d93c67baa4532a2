/*
 * Builds the client identity sent to the server: a fixed identifier, the assembly version, a
 * client type and a browser-style user agent string. The user agent is assembled on every read
 * from OsVersion and ModelName. Those two setters keep only the first value they receive, so set
 * them once before UserAgent is used; until then they format as empty text.
 */
using System;
using System.Globalization;
using System.Reflection;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Types;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    public sealed class BackgroundClientDetails : IClientDetails
    {
        /// <summary>
        /// {0} takes the OS version text and {1} the model name; the rest of the string is fixed.
        /// </summary>
        private const string UserAgentTemplate = "Mozilla/5.0 (Linux; {0}; {1} Build/KOT49H) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/30.0.0.0 Mobile Safari/537.36";        

        private const string DefaultModelName = "Nexus 4";
        private string _model;
        private string _osVersion;

        public string Version
        {
            get
            {
                return new AssemblyName(IntrospectionExtensions.GetTypeInfo(GetType()).Assembly.FullName).Version.ToString();
            }
        }
        
        public string Identifier
        {
            get { return "GarvaTo-Droid-BAP"; }
        }

        public string UserAgent
        {
            get
            {
                var innerTemplateInfo = string.Format(UserAgentTemplate, OsVersion, ModelName);
                var clientSection = string.Format(CultureInfo.InvariantCulture, "{0} {1}/{2}", innerTemplateInfo, Identifier, Version);
                
                return string.Format(CultureInfo.InvariantCulture, clientSection);
            }
        }

        public UserEventClientType ClientType
        {
            get { return UserEventClientType.DroidBackgroundAudio; }
        }

        public string OsVersion
        {
            get
            {
                return _osVersion;
            }
            set
            {
                // Write-once: only the first assignment is stored, with "Android " put in front.
                // Setting "4.4" yields "Android 4.4" and later sets are ignored; an empty first
                // value still locks in "Android ".
                if (string.IsNullOrEmpty(_osVersion))
                {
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
                    // Write-once like OsVersion; a null or empty first value is replaced by the
                    // default model.
                    _model = !string.IsNullOrEmpty(value) ? value : DefaultModelName;
                }
            }
        }
    }
}
