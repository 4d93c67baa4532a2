namespace Nokia.Analytics
{
    using Nokia.Analytics.Internal.Constants;
    using Nokia.Analytics.Internal.Data.Framework;
    using Nokia.Analytics.Internal.Validation;

    /// <summary>
    /// This class is used in initializing <see cref="AnalyticsHandle"/> to provide all the required data
    /// by the library to work out-of-the-box.
    /// </summary>
    public class AnalyticsInstantiationData
    {
        private readonly ClientInfo clientInfo;

        /// <summary>
        /// Instantiates a new <see cref="AnalyticsInstantiationData"/> object,
        /// with the required parameters for identifying the client application on analytics.
        /// </summary>
        /// <param name="clientKey">Defines the client application's key.</param>
        /// <param name="clientName">Defines the client application's name.</param>
        /// <param name="clientVersion">Defines the client application's version.</param>
        /// <param name="clientType">Defines the type of client being initialized.</param>
        public AnalyticsInstantiationData(string clientKey, string clientName, string clientVersion, ClientType clientType = ClientType.Application)
        {
            // The type is checked first, so an invalid type fails before any other argument is
            // examined.
            ApiParameterValidation.ThrowExceptionIfInvalidClientType(clientType);

            this.clientInfo = new ClientInfo(
                clientKey: clientKey,
                clientType: clientType,
                clientName: clientName,
                clientVersion: clientVersion);

            // Validates the key, name and version together after construction; invalid data
            // throws, so no instance with invalid data is returned.
            this.clientInfo.Validate();
        }

        /// <summary>
        /// Client key is an alphanumeric character string containing 16 to 28 characters and may include hyphens. It is issued but it is client specific, and can be removed, if the client was banned because of incorrect usage.
        /// </summary>
        public string ClientKey
        {
            get
            {
                return this.clientInfo.Key;
            }
        }

        /// <summary>
        /// Specifies the name of the client using the analytics. For example: "Nokia Store", "Nokia Launcer",  "SmartLights", "SmartCam"
        /// </summary>
        public string ClientName
        {
            get
            {
                return this.clientInfo.Name;
            }

            set
            {
                // Setters apply a limit of 32 characters. The value is passed by ref, so the
                // stored string may be the validated form rather than the caller's exact input.
                ApiStringValidation.Validate(ref value, true, ApiLimitationConstants.MAXIMUM_CLIENT_NAME_LENGTH, true, null);
                this.clientInfo.Name = value;
            }
        }

        /// <summary>
        /// Specifies the version of the client using the analytics
        /// </summary>
        public string ClientVersion
        {
            get
            {
                return this.clientInfo.Version;
            }

            set
            {
                ApiStringValidation.Validate(ref value, true, ApiLimitationConstants.MAXIMUM_CLIENT_VERSION_LENGTH, true, null);
                this.clientInfo.Version = value;
            }
        }

        /// <summary>
        /// Gets the type of the client using the services.
        /// </summary>
        public ClientType ClientType
        {
            get
            {
                return this.clientInfo.Type;
            }
        }

        internal ClientInfo Info
        {
            get
            {
                return this.clientInfo;
            }
        }

        internal string ApplicationType
        {
            get
            {
                // Fixed for every instance, whatever the ClientType.
                return "app";
            }
        }
    }
}
