using Nokia.Analytics.Internal.Privacy.Consent.Application;
using Nokia.Analytics.Internal.Privacy.Consent.Device;
using Nokia.Analytics.Internal.Privacy.Consent.Device.Internal;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using System;

namespace Nokia.Analytics.Internal.Privacy.Consent.Source
{
    /// <summary>
    /// Factory for the two different default algorithms
    /// </summary>
    internal static class ConsentSourceFactory
    {
        /// <summary>
        /// The central consent is read once at creation time; if the registry later switches
        /// algorithms, that takes effect only when the factory is called again.
        /// </summary>
        public static ConsentSource Create()
        {
            ConsentSource source = null;

            // Central Device Consent is read to determine if the InMarket Device Algorithm should be used.
            ConsentState centralConsent = CentralConsentUtils.ReadCentralConsent();
            switch (centralConsent.Type)
            {
                case ConsentSourceType.Device:
                    source = new ConsentSourceDevice();
                    break;
                case ConsentSourceType.Application:
                // Any unexpected type also falls back to the application algorithm.
                default:
                    source = new ConsentSourceApplication();
                    break;
            }

            return source;
        }
    }
}
