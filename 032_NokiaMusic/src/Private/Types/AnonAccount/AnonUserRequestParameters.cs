/*
 * Identifiers for an anonymous user request, held as settable string properties with no parsing or
 * checks of their own.
 */
namespace Nokia.Music.Private.Types.AnonAccount
{
    public class AnonUserRequestParameters
    {
        public string DeviceId { get; set; }

        public string HardwareId { get; set; }

        public string ImsiHash { get; set; }

        public string Mcc { get; set; }

        public string RefreshToken { get; set; }

        public string UserOpaqueId { get; set; }

        public string WindowsPhoneProductId { get; set; }
    }
}
