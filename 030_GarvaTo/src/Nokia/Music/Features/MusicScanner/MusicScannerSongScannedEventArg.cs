namespace Nokia.Music.Features.MusicScanner
{
    using System;

    /// <summary>
    /// Provides the information on track scanning
    /// </summary>
    public class MusicScannerSongScannedEventArg : EventArgs
    {
        public int SongScanned { get; private set; }
        
        public MusicScannerSongScannedEventArg(int songScanned)
        {
            this.SongScanned = songScanned;
        }
    }
}
