// Stand-in for android.os.Build: the stand-in device (a Lollipop phone).
namespace Android.OS
{
    public static class Build
    {
        public const string Manufacturer = "StandIn";
        public const string Model = "StandIn Phone";
        public const string Brand = "standin";
        public const string Device = "standin";
        public const string Product = "standin";
        public const string Serial = "STANDIN0001";
        public const string Id = "LMY47";

        public static class VERSION
        {
            public const string Release = "5.1";
            public const int Sdk = 22;
            public const BuildVersionCodes SdkInt = BuildVersionCodes.LollipopMr1;
        }
    }
}
