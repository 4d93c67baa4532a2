/*
 * Parameterless callback type.
 */
namespace Nokia.Music.Features.Player
{
    public delegate void PlaylistDelegate();
}
