/*
 * Defines three view kinds whose implicit values are zero, one and two.
 */
namespace Nokia.Music.Client.Droid.UIControls.RecyclerView
{
    enum MixesViewType
    {
        FirstElement,
        MixGroup,
        Mix,
    }
}
