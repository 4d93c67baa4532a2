/*
 * Switches enhanced logging on or off from a server variant and lets the client set its own level,
 * reporting the result through the IsEnhancedLoggingEnabled property. With the four-argument
 * constructor, an account update whose id is non-empty starts a background task. That task waits
 * DelayInMsAfterSignIn milliseconds, reads the "errorlog" variant and saves or deletes the
 * server-sourced level in the configuration. Both paths raise PropertyChanged afterwards, and
 * exceptions are logged rather than rethrown.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Diagnostics
{
    public class EnhancedLogging : IEnhancedLogging, INotifyPropertyChanged
    {
        private readonly IEnhancedLoggingConfiguration _configuration;
        private IDeviceDetails _deviceDetails;
        private IVariants _variants;

        public event PropertyChangedEventHandler PropertyChanged;

        internal int DelayInMsAfterSignIn { get; set; }

        public bool IsEnhancedLoggingEnabled
        {
            get
            {
                // A null configuration counts as disabled, as does any configuration whose
                // LogLevel is None.
                return this._configuration != null && this._configuration.LogLevel != LogLevel.None;
            }
        }

        /// <summary>
        /// Neither subscribes to account updates nor stores device details, so DelayInMsAfterSignIn
        /// stays 0 and the server level is fetched only by a direct call to
        /// GetConfiguredLogLevelAsync.
        /// </summary>
        public EnhancedLogging(IEnhancedLoggingConfiguration configuration, IVariants variants)
        {
            this._configuration = configuration;
            this._variants = variants;
        }

        public EnhancedLogging(IEnhancedLoggingConfiguration configuration, IAccount account, IDeviceDetails deviceDetails, IVariants variants)
        {
            Logger.Info(this, "ctor");

            this._configuration = configuration;
            this._deviceDetails = deviceDetails;
            account.UserAccountUpdated += OnUserAccountUpdated;
            this._variants = variants;
            // The 2500 ms default gives the delayed fetch time to wait; the internal setter allows
            // a different delay.
            this.DelayInMsAfterSignIn = 2500;
        }

        private void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            // A null account or an empty id ends here, so no fetch is started.
            if (accountInfo == null || String.IsNullOrEmpty(accountInfo.Id))
            {
                return;
            }

            Logger.Info(this, "OnUserAccountUpdated");

            // The task is not awaited, so the caller returns at once; exceptions in the fetch are
            // caught inside GetConfiguredLogLevelAsync.
            Task.Run(async () =>
            {
                // Delay to allow all Diagnostics to be registered doing their own OnUserAccountUpdated checks
                await Task.Delay(this.DelayInMsAfterSignIn);

                await this.GetConfiguredLogLevelAsync();
            });
        }

        /// <summary>
        /// Get the desired logLevel from the Variant service
        /// Switches logging on/off according to value set on server
        /// </summary>
        internal async Task GetConfiguredLogLevelAsync()
        {
            try
            {
                string deviceId = this._deviceDetails != null ? this._deviceDetails.DeviceIdentifier : null;

                string logSetting = this._variants.Value("errorlog");

                LogLevel currentLevel = this._configuration.LogLevel;
                LogLevel desiredLevel;

                // The return value is ignored, so a missing or unparseable setting leaves
                // desiredLevel at the enum's default value.
                Enum.TryParse(logSetting, true, out desiredLevel);
                // When the levels already match nothing is written, but the notification below
                // still fires.
                if (currentLevel != desiredLevel)
                {
                    if (desiredLevel != LogLevel.None)
                    {
                        // A server-sourced level lasts one year from now, compared with seven days
                        // for a client-set level.
                        await this._configuration.SaveLogLevelAsync(EnhancedLoggingConfigSource.Server, desiredLevel, DateTime.UtcNow.AddYears(1));
                    }
                    else
                    {
                        // A desired level of None deletes the server entry instead of storing
                        // None.
                        await this._configuration.DeleteAsync(EnhancedLoggingConfigSource.Server);
                    }
                }

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsEnhancedLoggingEnabled"));
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, ex.Message);
            }
        }

        /// <summary>
        /// Writes only the Client source, leaving any server entry untouched, and its failures are
        /// logged as errors.
        /// </summary>
        public async Task SetConfiguredLogLevelAsync(LogLevel logLevel)
        {
            try
            {
                // Only update the local settings
                await this._configuration.SaveLogLevelAsync(EnhancedLoggingConfigSource.Client, logLevel, DateTime.UtcNow.AddDays(7));

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsEnhancedLoggingEnabled"));
                }
            }
            catch (Exception exception)
            {
                Logger.Error(this, "Exception during SetConfiguredLogLevelAsync: {0}", exception);
            }
        }
    }
}
