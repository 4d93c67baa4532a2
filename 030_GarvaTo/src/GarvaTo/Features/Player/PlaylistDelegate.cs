/*
 * Declares a parameterless void delegate type for playlist callbacks.
 */
namespace GarvaTo.Features.Player
{
    public delegate void PlaylistDelegate();
}
