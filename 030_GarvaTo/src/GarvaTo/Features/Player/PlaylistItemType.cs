/*
 * Names which playlist item is meant. Current is zero and so is the default.
 */
namespace GarvaTo.Features.Player
{
    public enum PlaylistItemType
    {
        Current = 0,
        Next,
        Previous,
        Restore
    }
}
