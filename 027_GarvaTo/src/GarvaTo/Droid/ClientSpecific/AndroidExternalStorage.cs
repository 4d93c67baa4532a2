using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Droid.ClientSpecific
{
    public class AndroidExternalStorage : IExternalStorage
    {
        /// <summary>
        /// True only when the state is exactly mounted, so read-only media counts as unavailable.
        /// </summary>
        public bool HasExternalStorageAvailable()
        {
            var state = Android.OS.Environment.ExternalStorageState;
            return Android.OS.Environment.MediaMounted.Equals(state);
        }
    }
}
