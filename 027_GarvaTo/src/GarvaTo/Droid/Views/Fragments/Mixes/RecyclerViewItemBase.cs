/*
 * Empty base that lets mix and group wrappers share one typed list.
 */
namespace GarvaTo.Droid.Views.Fragments.Mixes
{
    internal abstract class RecyclerViewItemBase
    {
    }
}
