/*
 * Contract deciding whether a calling package and uid are allowed.
 */
using Android.Content;

namespace GarvaTo.Droid.BackgroundAudio.Auto
{
    public interface IPackageValidator
    {
        bool IsCallerAllowed(Context context, string callingPackage, int callingUid);
    }
}
