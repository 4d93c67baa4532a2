using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.Cloud
{
    /// <summary>
    /// Keeps the cloud playlist in line with the library. Only playable songs are synced, so the
    /// library collections must be current for Reset to send the right set.
    /// </summary>
    public interface ICollectionSynchronizer : IInitialisable
    {
        /// <summary>
        /// True while a sync is in progress; callers can check it before starting another one.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Adds all songs in the ILibrary.Song collection that are playable plus playable
        /// songs matching the provided songs.
        /// If the song does not exist in the library collections, songs added from this function
        /// will not appear in the library collections. Automatic sync does not attempt to 
        /// playable songs from the library collections, only provided. Keep the library 
        /// collections up to date!
        /// </summary>
        /// <param name="song">Playable songs to add</param>
        void Add(params ISong[] song);

        /// <summary>
        /// Removes the specified songs from the cloud playlist 
        /// </summary>
        /// <param name="song"></param>
        void Remove(params ISong[] song);

        /// <summary>
        /// Adds all songs in the ILibrary.Song collection that are playable to the cloud playlist
        /// </summary>
        void Reset();
    }
}
