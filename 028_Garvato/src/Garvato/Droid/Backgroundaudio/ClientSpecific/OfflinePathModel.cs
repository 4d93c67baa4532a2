using GarvaTo.Features.ClientSpecific;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    /// <summary>
    /// Where offline tracks and artwork are kept on Android: the shared layout, under the app's
    /// own files folder (AndroidFileOperations roots every path there).
    /// </summary>
    public class OfflinePathModel : GarvaTo.Features.Offline.OfflinePathModel
    {
        public OfflinePathModel(IFileOperations fileOperations, IHasher hasher)
            : base(fileOperations, hasher)
        {
        }
    }
}
