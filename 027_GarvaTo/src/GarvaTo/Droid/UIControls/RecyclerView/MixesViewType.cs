/*
 * Ordinals 0, 1 and 2 serve directly as the adapter's view-type integers.
 */
namespace GarvaTo.Droid.UIControls.RecyclerView
{
    internal enum MixesViewType
    {
        FirstElement,
        MixGroup,
        Mix
    }
}
