/*
 * Constants for NFC capabilities: a serial-number property key, then three device groups, each
 * giving a type name, a device identifier and a default friendly name.
 */
namespace Nokia.DeviceHub.Models.DeviceProperties
{
    public class NfcProperties
    {
        public const string SERIAL_NUMBER_KEY = "serial-number";

        public const string PISA_DEVICE_TYPE = "Pisa";
        public const string PISA_DEVICE_ID = "dt910";
        public const string PISA_DEFAULT_FRIENDLY_NAME = "DT-910";

        public const string LULU_DEVICE_TYPE = "Lulu";
        public const string LULU_DEVICE_ID = "cr200";
        public const string LULU_DEFAULT_FRIENDLY_NAME = "CR-200";

        public const string MURANO_DEVICE_TYPE = "Murano";
        public const string MURANO_DEVICE_ID = "hd10";
        public const string MURANO_DEFAULT_FRIENDLY_NAME = "HD-10";
    }
}
