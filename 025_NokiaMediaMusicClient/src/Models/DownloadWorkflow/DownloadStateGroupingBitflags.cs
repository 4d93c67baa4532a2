using System;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    // A set of bit flags to provide hierarchical priority to
    // our DownloadStates. This provides us a lot of flexibility
    // when dealing with higher level DownloadStates and categorical
    // stuff.  Use to filter states or consider what states can be acted on.
    public static class DownloadStateGroupingBitflags
    {
        // Secondary Bits Effect
        public const Int32 Zune = 1 << 14;

        public const Int32 Artwork = 1 << 13;

        public const Int32 Download = 1 << 12;

        public const Int32 Payment = 1 << 11;

        public const Int32 FailureOrCancelled = 1 << 9;

        public const Int32 Failure = 1 << 8;

        public const Int32 DownloadUnresumable = 1 << 10;

        public const Int32 Pending = 1 << 7;

        public const Int32 InProgress = 1 << 6;

        public const Int32 DownloadProcessable = 1 << 5;

        public const Int32 SuppressRemove = 1 << 4;

        public const Int32 ToBeRemoved = 1 << 15;
        
    }
}
