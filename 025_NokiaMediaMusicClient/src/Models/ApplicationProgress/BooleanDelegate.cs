/*
 * Callback that carries one bool, used when the indeterminate progress state changes.
 */
namespace Nokia.Media.MusicClient.Models.ApplicationProgress
{
    public delegate void BooleanDelegate(bool value);
}
