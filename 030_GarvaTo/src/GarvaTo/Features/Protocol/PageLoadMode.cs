/*
 * How a page was reached. Forward is zero and so is the default.
 */
namespace GarvaTo.Features.Protocol
{
    public enum PageLoadMode
    {
        Forward,
        Back,
        Refresh
    }
}
