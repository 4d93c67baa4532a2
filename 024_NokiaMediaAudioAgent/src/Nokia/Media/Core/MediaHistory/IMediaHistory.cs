/*
 * Holds the now-playing media history item and records acquired items and recent plays.
 */
namespace Nokia.Media.Core.MediaHistory
{
    public interface IMediaHistory
    {
        MediaHistoryItem NowPlaying { get; set; }

        void WriteAcquiredItem(MediaHistoryItem item);

        void WriteRecentPlay(MediaHistoryItem item);
    }
}
