using System.Globalization;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music.Features.Platform;
using Nokia.Payments.PaymentService;

namespace Nokia.Entertainment.Music.Client.Models.Payment
{
    /// <summary>
    /// The device as the payment service is told about it: from the device identifier and the
    /// user's culture. A tablet has no SIM: Imsi is empty.
    /// </summary>
    internal sealed class PaymentDeviceInformation : IDeviceInformation
    {
        private readonly IDeviceIdentifier _deviceIdentifier;
        private readonly ICulture _culture;

        public PaymentDeviceInformation(IDeviceIdentifier deviceIdentifier, ICulture culture)
        {
            _deviceIdentifier = deviceIdentifier;
            _culture = culture;
        }

        public string Imei
        {
            get { return _deviceIdentifier.Imei ?? string.Empty; }
        }

        public string Imsi
        {
            get { return string.Empty; }
        }

        public string HardwareVariant
        {
            get { return _deviceIdentifier.Model ?? string.Empty; }
        }

        public string FirmwareVersion
        {
            get { return System.Environment.OSVersion.Version.ToString(); }
        }

        public string Model
        {
            get { return _deviceIdentifier.Model ?? string.Empty; }
        }

        public string Platform
        {
            get { return "Windows8"; }
        }

        public string Country
        {
            get { return _culture.Territory ?? RegionInfo.CurrentRegion.TwoLetterISORegionName.ToLowerInvariant(); }
        }

        public string Language
        {
            get { return _culture.Language ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
        }
    }
}
