/*
 * Exposes one flag that says whether the display is a monitor.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IScreen
    {
        bool IsMonitor { get; }
    }
}
