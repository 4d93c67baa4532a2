/*
 * Android client settings that fill the shared ClientSettings base and derive the sign-in URL from
 * the music service endpoint. They also choose a logger and take the user agent from the supplied
 * client details.
 */
using Cirrious.CrossCore;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Commands.Inbox;
using Nokia.Music.Private.Settings;
using System;
using System.Diagnostics.CodeAnalysis;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    public sealed class AndroidFirstPartySettings : ClientSettings
    {
        private readonly string _userAgent;

        public AndroidFirstPartySettings(IClientDetails clientDetails)
        {
            // Runs before the assignments below, so any of these properties it sets are
            // overwritten here.
            SetCommonProperties();

            // The sign-in page is on the music service, so it follows the service endpoint setting.
            if (MusicServiceEndpoint.BaseUrl != null)
            {
                // TrimEnd removes every trailing slash, so a base ending in "/" or "//" still
                // yields exactly one slash before "1.x/authorize". With a null base the login URL
                // is left as it was.
                AuthLoginUrl = MusicServiceEndpoint.BaseUrl.TrimEnd('/') + "/1.x/authorize";
            }

            ConsumerKey = "YOUR_CONSUMER_KEY";
            ConsumerSecret = "YOUR_CONSUMER_SECRET";
            // Uses an ApiLogger that resolves the error log store lazily when one is registered,
            // and otherwise the shared logger instance.
            Logger = Mvx.CanResolve<IErrorLogStore>() ? (IClientLogger)new ApiLogger(new Lazy<IErrorLogStore>(Mvx.Resolve<IErrorLogStore>)) : GarvaTo.Features.Utilities.Logging.Logger.LoggerInstance;
            NotificationClientType = NotificationClientType.Mobile;
            EntApiClientToken = ConsumerKey;
            ViewsPlatform = "android";

            _userAgent = clientDetails.UserAgent;
        }

        public override string UserAgent { get { return _userAgent; } }
    }
}
