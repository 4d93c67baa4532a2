/*
 * Declares the library scan contract in three layers. IMyMusicLibraryPopulation accepts a new file
 * and forced full or soft refreshes. IMyMusicPopulationStatus exposes read-only progress figures
 * and raises PropertyChanged. IMyMusicPopulationLock extends that status with Begin, End and
 * Notify calls, so code that drives a scan can be kept apart from code that only reads its status.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Library
{
    internal interface IMyMusicLibraryPopulation : IInitialisable
    {
        Task NotifyNewSong(StorageFile file);

        void ForceRefresh();

        void ForceSoftRefresh();
    }

    internal interface IMyMusicPopulationStatus : INotifyPropertyChanged
    {
        event EventHandler<MyMusicPopulationLockArgs> LockChanged;

        bool HasInformation { get; }

        bool HasNoMedia { get; }

        bool ShowProgress { get; }

        bool ChangesMade { get; }

        double Progress { get; }

        uint TotalDeletedFiles { get; }

        uint TotalSongs { get; }

        uint ProcessedSongs { get; }

        string StatusMessage { get; }
    }

    /// <summary>
    /// Writers report through these calls. NotifyProcessed takes a batch count, while NotifyTotal
    /// and NotifyFilesDeleted take counts of files.
    /// </summary>
    internal interface IMyMusicPopulationLock : IMyMusicPopulationStatus
    {
        void Begin();

        void End();

        void NotifyProcessed(uint songBatchCount);

        void NotifyChangesMade();

        void NotifyTotal(uint totalFiles);

        void NotifyFilesDeleted(uint deletedFileCount);

        void NotifyGrouping();

        void NotifyHasNoMedia(bool hasNoMedia);

        void NotifyEnumerationStart(bool hasPopulated);
    }

    /// <summary>
    /// Two states for a music source; Discovering is zero, so it is the default value.
    /// </summary>
    public enum MyMusicSourceStatus
    {
        Discovering,
        Listening
    }
}
