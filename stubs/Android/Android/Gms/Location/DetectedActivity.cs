// Stand-in for Google Play services' DetectedActivity.
namespace Android.Gms.Location
{
    public class DetectedActivity : Java.Lang.Object
    {
        public const int InVehicle = 0;
        public const int OnBicycle = 1;
        public const int OnFoot = 2;
        public const int Still = 3;
        public const int Unknown = 4;
        public const int Tilting = 5;
        public const int Walking = 7;
        public const int Running = 8;

        public DetectedActivity(int type, int confidence)
        {
            Type = type;
            Confidence = confidence;
        }

        public int Type { get; private set; }

        public int Confidence { get; private set; }
    }
}
