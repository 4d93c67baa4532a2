namespace Nokia.Payments.PaymentService
{
    /// <summary>
    /// The device and locale details sent with payment requests.
    /// </summary>
    public interface IDeviceInformation
    {
        string Imei { get; }

        string Imsi { get; }

        string HardwareVariant { get; }

        string FirmwareVersion { get; }

        string Model { get; }

        string Platform { get; }

        /// <summary>
        /// ISO 3166 two-letter country code, e.g. "GB".
        /// </summary>
        string Country { get; }

        string Language { get; }
    }
}
