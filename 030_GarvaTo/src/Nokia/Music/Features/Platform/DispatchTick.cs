/*
 * Parameterless callback type used by the dispatcher's Tick event.
 */
namespace Nokia.Music.Features.Platform
{
    public delegate void DispatchTick();
}
