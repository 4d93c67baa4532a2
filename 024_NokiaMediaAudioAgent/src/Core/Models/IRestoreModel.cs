/*
 * Stores the current track and optional progress, and after a radio error tries to return them
 * through out parameters.
 */
namespace Nokia.Media.AudioAgent.Core.Models
{
    using System;

    public interface IRestoreModel
    {
        void Clear();

        void StoreCurrentTrackInfo(IAudioTrack currentTrack, TimeSpan? progress = null);

        bool TryDoRestore(RadioError error, out IAudioTrack restoredTrack, out TimeSpan? progress);
    }
}
