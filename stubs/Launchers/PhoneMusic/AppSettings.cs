// This machine's values for the app's own settings that ship encoded in the app (account, payment, analytics and
// content-delivery settings): given to the app's LocalSettings (the environment's MUSICCLIENT_<CLASS>_<PROPERTY>
// values win). Nothing encoded is decoded; each address is a local stand-in's.
using System;
using Nokia.Media.MusicClient.Models.Environment.Xml;

namespace PhoneMusic.Launcher
{
    public static class AppSettings
    {
        public static void Apply(LocalServices services)
        {
            // Sign-in: the SDK picks the server by "Server" + Environment (NOA_SERVER_URL then points it here); the
            // realm is the address whose clock the app reads.
            Default("NokiaAccountSettings", "Environment", "Production");
            Default("NokiaAccountSettings", "ConsumerKey", "phone-music");
            Default("NokiaAccountSettings", "ConsumerSecret", "phone-music-secret");
            Default("NokiaAccountSettings", "Realm", services.SignIn);
            Default("NokiaAccountSettings", "SupportUrl", services.MusicService + "support");
            Default("NokiaAccountSettings", "NoaServiceId", "music");

            Default("NokiaOpeSettings", "Environment", "PROD");
            Default("NokiaOpeSettings", "ServiceId", "music");
            Default("NokiaOpeAddCardSettings", "ServiceId", "music");
            Default("NokiaOpeAddCardSettings", "ConsumerKey", "phone-music");
            Default("NokiaOpeAddCardSettings", "ConsumerSecret", "phone-music-secret");

            Default("NokiaAnalyticsCollectorSettings", "Key", "phone-music");
            Default("NetPromoterScoreSettings", "Id", "phone-music");
            Default("NetPromoterScoreSettings", "SourceId", "phone");
            Default("NetPromoterScoreSettings", "BaseUrl", services.MusicService);
            Default("VcdnSettings", "BaseUrl", services.MusicService);
        }

        private static void Default(string settingsClass, string property, string value)
        {
            string variable = ("MUSICCLIENT_" + settingsClass + "_" + property).ToUpperInvariant();
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(variable)))
            {
                LocalSettings.Set(settingsClass, property, value);
            }
        }
    }
}
