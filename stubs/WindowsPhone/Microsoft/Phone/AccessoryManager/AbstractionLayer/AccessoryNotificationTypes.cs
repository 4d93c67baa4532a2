// Stand-in for the phone's accessory manager: the notification kinds an accessory app may receive.
namespace Microsoft.Phone.AccessoryManager.AbstractionLayer
{
    public static class AccessoryNotificationTypes
    {
        public const int None = 0;
        public const int PhoneCall = 1;
        public const int Toast = 2;
        public const int Email = 4;
        public const int Sms = 8;
        public const int BatterySaver = 16;
        public const int ALL = 31;
    }
}
