namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    /// <summary>
    /// Each value is a group mask from DownloadStateGroupingBitflags combined with a serial number
    /// in the low bits, so a state can be tested by group with a bitwise AND. For example, 0xB00 is
    /// Payment (0x800) plus FailureOrCancelled (0x200) plus Failure (0x100).
    /// </summary>
    public enum DownloadState
    {
        // Payment states
        NotStarted = 0x00,
        /// <summary>
        /// 0x840 is Payment plus InProgress.
        /// </summary>
        PaymentInProgress = 0x840 | 0,
        PaymentFailed = 0xB00 | 1,
        PaymentCancelled = 0xA00 | 2,
        PaymentNotAuthorised = 0xB00 | 3,
        PaymentComplete = 0x840 | 4,
        PaymentByOpeRequired = 0x840 | 5,
        PaymentInProgressCancelIfPaymentRequired = 0x840 | 6,

        // can't be removed from db if state flag is set
        PaymentToBeRemoved = 0x8A00 | 7,
 

        //Download states

        DownloadPending = 0x10E0 | 0,
        Downloading = 0x1060 | 1,
        /// <summary>
        /// 0x1600 is Download plus DownloadUnresumable and FailureOrCancelled, without Failure.
        /// </summary>
        DownloadCanceled = 0x1600 | 2,
        DownloadFinished = 0x1400 | 3,
        DownloadPaused = 0x1020 | 4,
         
        /// <summary>
        /// 0x1700 has both the Failure and the DownloadUnresumable bits.
        /// </summary>
        DownloadError = 0x1700 | 5,
        // hopefully a soon to be replaced state 
        // indicating an http specific failure that can't be resumed nor retried
        DownloadHttpError = 0x1700 | 6,
      
        DownloadWaitingForExternalPowerDueToBatterySaverMode = 0x1060 | 7,

        DownloadWaitingForExternalPower = 0x1060 | 8,

        DownloadWaitingForWiFi = 0x1060 | 9,

        /// <summary>
        /// 0x1070 adds SuppressRemove (0x10) to an active download.
        /// </summary>
        DownloadResuming = 0x1070 | 10,
        // Uninterruptible Artwork saving states
        ArtworkPending = 0x2040 | 0,
        ArtworkComplete = 0x2040 | 1,

        /// <summary>
        /// 0x4050 is Zune plus InProgress plus SuppressRemove. Zune syncing drops SuppressRemove.
        /// </summary>
        ZunePending = 0x4050 | 0,
        ZuneIsSyncing = 0x4040 | 1,
        // when in this state we can signal a Zune Sync App to check WP7 device
        // for needing a sync - use ZuneDeviceManagerProxy
        ZuneAddFailed = 0x4300 | 2,
        ZuneCanceled = 0x4200 | 3,

        /// <summary>
        /// Complete carries no group bit, so it matches no group mask.
        /// </summary>
        Complete = 0x01,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        None,
        // An http 404 of an element: not found, neither resumed nor retried.
        DownloadHttpNotFoundError = 0x1700 | 11,
        // Finished (0x400) with an error (0x100): a failed element that is not fatal, others still to fetch.
        DownloadFinishedButDownloadElementsRemainWithError = 0x1500 | 12
    }
}
