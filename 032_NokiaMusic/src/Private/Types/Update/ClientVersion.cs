using System;
using Nokia.Music.Internal;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Update
{
    /// <summary>
    /// The client version information
    /// </summary>
    public sealed class ClientVersion
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientVersion"/> class.
        /// </summary>
        internal ClientVersion()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is mandatory.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is mandatory; otherwise, <c>false</c>.
        /// </value>
        public bool Mandatory { get; set; }

        /// <summary>
        /// Gets or sets the version id.
        /// </summary>
        /// <value>
        /// The version id.
        /// </value>
        public Version VersionId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Checks the "optional" key first, then "mandatory". Any other property name, or a version
        /// that cannot be parsed, returns null, and the list processor then drops it.
        /// </summary>
        internal static ClientVersion FromJToken(JToken item, IMusicClientSettings settings)
        {
            ClientVersion clientVersion = ParseClientVersion(item, "optional", false);

            if (clientVersion == null)
            {
                clientVersion = ParseClientVersion(item, "mandatory", true);
            }

            return clientVersion;
        }

        private static ClientVersion ParseClientVersion(JToken rootToken, string key, bool isMandatory)
        {           
            // Anything that is not a property throws, as opposed to the null returned for a key
            // mismatch.
            JProperty versionProperty = rootToken as JProperty;
            if (versionProperty == null)
            {
                throw new ArgumentException("Expected json to be a JProperty", "rootToken");
            }

            if (versionProperty.Name == key)
            {
                var result = new ClientVersion();
                result.Mandatory = isMandatory;

                var versionToken = versionProperty.Value;
                var versionString = versionToken.Value<string>("version");
               
                try
                {
                    // A malformed string such as "1" or "a.b" returns null; a null version string
                    // also throws ArgumentNullException, which this catch handles.
                    result.VersionId = new Version(versionString);
                }
                catch (ArgumentException)
                {
                    return null;
                }

                result.Description = versionToken.Value<string>("description");
                return result;
            }

            return null;
        }
    }
}
