/*
 * Two modes, None and Unload, with None as the default zero value.
 */
namespace Nokia.Media.MusicClient.UIControls
{
    public enum TeardownMode
    {
        None,
        Unload
    }
}
