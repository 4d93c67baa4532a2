/*
 * A screen whose IsMonitor is always false, built with no arguments.
 */
namespace GarvaTo.Features.ClientSpecific;

public class DefaultScreen : IScreen
{
    public bool IsMonitor { get { return false; } }

    public DefaultScreen()
    {
    }
}
