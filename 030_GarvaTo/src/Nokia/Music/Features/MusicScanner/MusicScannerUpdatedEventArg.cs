namespace Nokia.Music.Features.MusicScanner
{
    using System;
    using Nokia.Music.Features.Player;

    /// <summary>
    /// Provides the status information for music scanner, i.e. its current
    /// progress state together with the current batch and the total
    /// number of batches being sent.
    /// </summary>
    public class MusicScannerUpdatedEventArg : EventArgs
    {
        public MusicScanProgessState MusicScanProgessState { get; private set; }
        public int TotalBatches { get; private set; }
        public int CurrentBatch { get; private set; }
        public MusicScannerUpdatedEventArg(MusicScanProgessState musicScanProgessState, int currentBatch, int totalBatches)
        {
            this.MusicScanProgessState = musicScanProgessState;
            this.CurrentBatch = currentBatch;
            this.TotalBatches = totalBatches;
        }
    }
}
