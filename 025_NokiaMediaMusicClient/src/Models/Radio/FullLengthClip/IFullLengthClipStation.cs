/*
 * Holds a settable artwork, entity id and play index for a clip station.
 */
namespace Nokia.Media.MusicClient.Models.Radio.FullLengthClip
{
    public interface IFullLengthClipStation
    {
        string Artwork { get; set; }
        string EntityId { get; set; }
        int PlayIndex { get; set; }
    }
}
