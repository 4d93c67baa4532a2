/*
 * Scans media asynchronously for a settable user id and client type. The scan can be cancelled,
 * and it raises one event per scanned song and another for scanner updates.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Types;

namespace Nokia.Music.Features.MusicScanner
{
    public interface IMusicScanner
    {
        Task ScanMediaAsync();

        void CancelScan();

        event EventHandler<MusicScannerSongScannedEventArg> SongScanned;
        event EventHandler<MusicScannerUpdatedEventArg> MusicScannerUpdated;

        string UserId { get; set; }

        ClientType ClientType { get; set; }
    }
}
