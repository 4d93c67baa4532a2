/*
 * Builds the Android client settings: it applies the common defaults, then sets credentials, the
 * logger, the notification type, the views platform and the user agent.
 */
using System;
using Cirrious.CrossCore;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Errors;
using Commands = Nokia.Music.Private.Commands;
using IClientLogger = Nokia.Music.Private.Settings.IClientLogger;

namespace Nokia.Music.Droid.Backgroundaudio.ClientSpecific
{
    public sealed class AndroidFirstPartySettings : ClientSettings
    {
        private readonly string _userAgent;

        /// <summary>
        /// The logger depends on registration: if no IErrorLogStore is registered with Mvx, the
        /// shared Logger instance is used. Otherwise an ApiLogger is used, whose Lazy wrapper
        /// resolves the store only on first use.
        /// </summary>
        public AndroidFirstPartySettings(IClientDetails clientDetails)
        {
            // This call comes first, so any of the same properties that it sets are overwritten by
            // the assignments below.
            SetCommonProperties();

            ConsumerKey = "YOUR_CONSUMER_KEY";
            ConsumerSecret = "YOUR_CONSUMER_SECRET";
            EntApiClientToken = "YOUR_ENT_API_CLIENT_TOKEN";

            // Local logging could not exist.
            Logger = !Mvx.CanResolve<IErrorLogStore>()
                ? Nokia.Music.Features.Utilities.Logging.Logger.LoggerInstance
                : (IClientLogger)new ApiLogger(new Lazy<IErrorLogStore>(Mvx.Resolve<IErrorLogStore>));

            NotificationClientType = Nokia.Music.Private.Commands.Inbox.NotificationClientType.Android;
            ViewsPlatform = "android";

            // User Agent
            _userAgent = clientDetails.UserAgent;
        }

        /// <summary>
        /// This returns the value copied at construction, so later changes to clientDetails are not
        /// reflected.
        /// </summary>
        public override string UserAgent
        {
            get { return _userAgent; }
        }
    }
}
