using System;
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;
using Nokia.Payments.PaymentService;

namespace Nokia.Entertainment.Music.Client.Models.Payment
{
    /// <summary>
    /// The payment service the app talks to: its address comes from this machine's setting
    /// (OPE_SERVICE_BASE_URL, e.g. the payment-service stand-in http://127.0.0.1:8802) when one is
    /// set, else from the app's own (encoded) payment settings; the client service ids from those.
    /// </summary>
    internal sealed class PaymentSettings : IPaymentSettings
    {
        internal const string ServiceAddressVariable = "OPE_SERVICE_BASE_URL";

        private readonly INokiaOpeSettings _opeSettings;

        public PaymentSettings(INokiaOpeSettings opeSettings)
        {
            _opeSettings = opeSettings;
        }

        /// <summary>
        /// Set by a launcher or test; else the environment variable is read.
        /// </summary>
        public static string ServiceAddressOverride { get; set; }

        public string ServiceDomain
        {
            get
            {
                var local = ServiceAddressOverride ?? System.Environment.GetEnvironmentVariable(ServiceAddressVariable);
                return !string.IsNullOrWhiteSpace(local) ? local.Trim() : _opeSettings.ServiceDomain;
            }
        }

        public string ClientServiceID
        {
            get { return _opeSettings.ClientServiceID; }
        }

        public string CreditCardClientServiceID
        {
            get { return _opeSettings.CreditCardClientServiceID; }
        }
    }
}
