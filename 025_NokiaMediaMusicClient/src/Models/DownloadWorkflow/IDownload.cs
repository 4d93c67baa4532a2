/*
 * Read-only view of one queued purchase or download. It exposes track and album metadata, price
 * and currency, file naming, element count, state and progress, with events for progress changes,
 * state changes and completed element transfers. IChangeDownload extends it with the setters and
 * element-stepping operations.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    using System;
    using Nokia.Utilities;

    public interface IDownload
    {
        event FloatDelegate ProgressChanged;
        event DownloadDelegate StateChanged;
        event EventHandler<IDownloadElement> TransferDownloadElementCompleted;

        string AlbumArtistName { get; }
        
        string ArtistName { get; }

        string Artwork120x120 { get; }

        string Artwork200x200 { get; }

        string CurrencyCode { get; }
        
        String CurrentFilenameDownload { get; }

        int DownloadElementsCount { get; }

        /// <summary>
        /// Each DownloadState value ORs DownloadStateGroupingBitflags category bits with a small
        /// ordinal. A state's category can therefore be tested with a bitwise AND; for example,
        /// DownloadError has the Download bit set.
        /// </summary>
        DownloadState DownloadState { get; }

        int Duration { get; }

        string EntityId { get; }

        string FileNameArtwork { get; }

        string FileType { get; }

        string FilenameQueue { get; }

        string FilenameStem { get; }

        string GenreName { get; }

        bool IsAlbum { get; }

        bool IsMultiPartDownload { get; }

        bool IsZuneTransferable { get; }

        string Name { get; }

        string ParentEntityId { get; }

        double Price { get; }

        float Progress { get; }

        int Sequence { get; }

        DateTime StreetReleaseDate { get; }

        string TakenFrom { get; }

        bool WillRequireExternalPower { get; }

        bool WillRequireWiFi { get; }

        DownloadPriority DownloadPriority { get; }
    }
}
