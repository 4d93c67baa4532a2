/*
 * Builds the session, device and locale elements that OPE requests carry, from a stored purchase
 * session id and the device's reported information. The device and locale elements are built once
 * and then reused.
 */
using System;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService
{
    internal sealed class OPESession
    {
        private readonly IDeviceInformation _deviceInformation;
        private DeviceType _deviceType;
        private LocaleType1 _localType;

        public OPESession(IDeviceInformation deviceInformation)
        {
            _deviceInformation = deviceInformation;
        }

        public string PurchaseSessionId { get; set; }

        /// <summary>
        /// Without an id, returns null when an existing session is required and otherwise asks the
        /// service to create one. With an id, it refers to that session.
        /// </summary>
        public PurchaseSessionType GetPurchaseSession(bool requireExistingSession)
        {
            if (PurchaseSessionId == null)
            {
                return requireExistingSession ? null : new PurchaseSessionType { create = true, createSpecified = true };
            }

            return new PurchaseSessionType { id = PurchaseSessionId };
        }

        public DeviceType GetDeviceInformation()
        {
            // Values are read from IDeviceInformation only on the first call, so later changes to
            // the device information are not reflected.
            return _deviceType ?? (_deviceType = new DeviceType
            {
                hardwareVariant = _deviceInformation.HardwareVariant,
                firmwareVersion = _deviceInformation.FirmwareVersion,
                model = _deviceInformation.Model,
                clientVersion = "0.1",
                clientApplication = "ObronorClientBundled",
                platform = _deviceInformation.Platform,
                imei = _deviceInformation.Imei
            });
        }

        public LocaleType1 GetLocale()
        {
            if (_localType == null)
            {
                // Enum.Parse ignores case here but throws if the device country is null or is not
                // a member of the country code enum.
                var countryValue = (CountryCodeType1)Enum.Parse(typeof(CountryCodeType1), _deviceInformation.Country, true);
                _localType = new LocaleType1
                                 {
                                     language = _deviceInformation.Language,
                                     country = countryValue,
                                     countrySpecified = true
                                 };

            }
            return _localType;
        }
    }
}
