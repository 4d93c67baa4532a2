using System.Globalization;
using System.Reflection;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Types;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Supplies client identity values; model and OS version are write-once and feed the user
    /// agent.
    /// </summary>
    public sealed class ClientDetails : IClientDetails
    {
        /// <summary>
        /// {0} takes the OsVersion text and {1} the model name; the rest of the browser string is
        /// fixed.
        /// </summary>
        private const string UserAgentTemplate = "Mozilla/5.0 (Linux; {0}; {1} Build/KOT49H) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/30.0.0.0 Mobile Safari/537.36";
        private const string DefaultModelName = "Nexus 4";

        private string _model;
        private string _osVersion;

        /// <summary>
        /// Gets the version of the GarvaTo 
        /// </summary>
        public string Version
        {
            get
            {
                var assemblyName = new AssemblyName(GetType().GetTypeInfo().Assembly.FullName);
                return assemblyName.Version.ToString();
            }
        }

        /// <summary>
        /// Gets the name of the client
        /// </summary>
        public string Identifier
        {
            get
            {
                return "GarvaTo-Droid";
            }
        }

        /// <summary>
        /// Gets the UserAgent string for the client
        /// </summary>
        public string UserAgent
        {
            get
            {
                var osAndModel = string.Format(UserAgentTemplate, OsVersion, ModelName);
                var template = string.Format(CultureInfo.InvariantCulture, "{0} {1}/{2}", osAndModel, Identifier, Version);
                // The result is passed as a format string itself, so a brace in the model or OS
                // text would make this throw a FormatException.
                return string.Format(CultureInfo.InvariantCulture, template);
            }
        }

        /// <summary>
        /// Gets the clientType.
        /// </summary>
        public UserEventClientType ClientType
        {
            get { return UserEventClientType.AndroidHandset; }
        }

        /// <summary>
        /// Gets the OS Version
        /// </summary>
        public string OsVersion
        {
            get
            {
                return _osVersion;
            }
            set
            {
                // Only the first assignment is kept; later values are ignored. Setting "4.4" gives
                // "Android 4.4".
                if (string.IsNullOrEmpty(_osVersion))
                {
                    _osVersion = string.Format("Android {0}", value);
                }
            }
        }

        /// <summary>
        /// Gets the model name
        /// </summary>
        public string ModelName
        {
            get
            {
                return _model;
            }
            set
            {
                // Set defaults so the application can still operate if data not specified elsewhere
                if (string.IsNullOrEmpty(_model))
                {
                    // Like OsVersion this is write-once; a null or empty first value stores the
                    // default model instead.
                    _model = !string.IsNullOrEmpty(value) ? value : DefaultModelName;
                }
            }
        }

        /// <summary>
        /// Identifies the platform being run on
        /// </summary>
        public Platform Platform
        {
            get { return Platform.AndroidHandset; }
        }

        /// <summary>
        /// Determines if the client runs on reduced memory requirements.
        /// </summary>
        public bool IsLowMemoryDevice
        {
            // Low memory devices not considered on Android
            get { return false; }
        }

        /// <summary>
        /// Determines if the application is running in the background
        /// </summary>
        public bool IsBackgroundProcess
        {
            get { return false; }
        }
    }
}
