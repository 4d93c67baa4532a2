/*
 * Wraps one item of type T so that mixes and groups share one list.
 */
namespace GarvaTo.Droid.Views.Fragments.Mixes
{
    internal class RecyclerViewItem<T> : RecyclerViewItemBase
    {
        public T Item { get; set; }
    }
}
