/*
 * Holds package-name constants for two music players and this app; the private constructor blocks
 * instantiation.
 */
namespace GarvaTo.Droid.ClientSpecific
{
    public class PackageNames
    {
        public const string AospMusicPlayer = "com.android.music";
        public const string GoogleMusicPlayer = "com.google.android.music";
        public const string GarvaTo = "com.garvato.droid";

        private PackageNames()
        { }
    }
}
