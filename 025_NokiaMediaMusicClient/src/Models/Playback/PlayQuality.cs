/*
 * Lists three playback quality levels: Standard, High and Local.
 */
namespace Nokia.Media.MusicClient.Models.Playback
{
    public enum PlayQuality { Standard, High, Local }
}
