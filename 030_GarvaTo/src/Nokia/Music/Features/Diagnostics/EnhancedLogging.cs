namespace Nokia.Music.Features.Diagnostics
{
    using System.ComponentModel;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.ClientSpecific;
    using System;
    using System.Threading.Tasks;
    using Utilities.Logging;

    /// <summary>
    /// Service that enables/disables verbose logging.
    /// </summary>
    public class EnhancedLogging : IEnhancedLogging, INotifyPropertyChanged
    {
        private readonly IEnhancedLoggingConfiguration _configuration;
        private IDeviceDetails _deviceDetails;
        private IVariants _variants;
        internal int DelayInMsAfterSignIn { get; set; }

        /// <summary>
        /// Gets value that indicates if enhanced logging is enabled.
        /// </summary>
        public bool IsEnhancedLoggingEnabled
        {
            get
            {
                // The single-argument constructor leaves the configuration null, so this reports
                // false instead of throwing.
                return _configuration != null
                    && _configuration.LogLevel != LogLevel.None;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnhancedLogging"/> class which should only be used for unit tests.
        /// </summary>
        /// <param name="variants">
        /// The variants.
        /// </param>
        public EnhancedLogging(IVariants variants)
        {
            _variants = variants;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnhancedLogging"/> class.
        /// </summary>
        public EnhancedLogging(IEnhancedLoggingConfiguration configuration, IAccount account, IDeviceDetails deviceDetails, IVariants variants)
        {
            Logger.Info(this, "ctor");

            _configuration = configuration;
            _deviceDetails = deviceDetails;
            account.UserAccountUpdated += this.OnUserAccountUpdated;
            _variants = variants;

            // Default wait after sign-in; the setter is internal so tests can shorten it.
            DelayInMsAfterSignIn = 2500;
        }

        private void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            // Updates without an account id are ignored, so only a signed-in account triggers the
            // server lookup.
            if (accountInfo == null || string.IsNullOrEmpty(accountInfo.Id))
            {
                return;
            }

            Logger.Info(this, "OnUserAccountUpdated");

            // Wait a little after sign-in before asking for the configured log level in the background.
            Task.Run(async () =>
            {
                // This task is not awaited, so the account update handler returns at once;
                // GetConfiguredLogLevelAsync catches its own exceptions.
                await Task.Delay(DelayInMsAfterSignIn);
                await GetConfiguredLogLevelAsync();
            });
        }

        /// <summary>
        /// Interrogates server and gets configured log level.
        /// </summary>
        internal async Task GetConfiguredLogLevelAsync()
        {
            try
            {
                // This will retrieve the unique device identifier.
                _ = _deviceDetails.DeviceIdentifier;
                var subscriptionStreamingValue = _variants.Value("errorlog");
                var configuredLogLevel = _configuration.LogLevel;
                LogLevel streamingConfig;
                // When parsing fails (null, empty or unknown name), streamingConfig is left at the
                // enum's zero value.
                Enum.TryParse(subscriptionStreamingValue, true, out streamingConfig);

                // Nothing is saved and no notification is raised when the stored level already
                // matches.
                if (configuredLogLevel != streamingConfig)
                {
                    // A server level other than None is stored as streaming configuration that
                    // expires after one year.
                    if (streamingConfig != LogLevel.None)
                    {
                        // Streaming mode in use
                        await _configuration.SaveLogLevelAsync(EnhancedLoggingConfigSource.Server, streamingConfig, DateTime.UtcNow.AddYears(1));
                    }
                    else
                    {
                        await _configuration.DeleteAsync(EnhancedLoggingConfigSource.Server);
                    }

                    // Update the client with a notification to status
                    var callback = PropertyChanged;
                    callback?.Invoke(this, new PropertyChangedEventArgs("IsEnhancedLoggingEnabled"));
                }
            }
            catch (Exception e)
            {
                Logger.Warning(this, e.Message);
            }
        }
        /// <summary>
        /// Sets local log level.
        /// </summary>
        /// <param name="logLevel">The log level configured for the user by the user.</param>
        public async Task SetConfiguredLogLevelAsync(LogLevel logLevel)
        {
            try
            {
                // A manual level expires after seven days; listeners are notified even if the
                // level is unchanged.
                await _configuration.SaveLogLevelAsync(EnhancedLoggingConfigSource.Client, logLevel, DateTime.UtcNow.AddDays(7));

                // Update the client with a notification to status
                var callback = PropertyChanged;
                callback?.Invoke(this, new PropertyChangedEventArgs("IsEnhancedLoggingEnabled"));
            }
            catch (Exception e)
            {
                Logger.Error(this, "Exception during SetConfiguredLogLevelAsync: {0}", e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
