/*
 * Maps a source string to a cached image URI string.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Preview
{
    public interface IPreviewRadioImageProvider
    {
        string GetCachedImageUri(string source);
    }
}
