/*
 * Contract for an asynchronous, cancellable media scan that raises a per-song event and a progress
 * event. UserId and ClientType are settable properties.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Types;

namespace GarvaTo.Features.MusicScanner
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
