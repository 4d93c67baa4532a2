// Stand-in for android.widget.ListAdapter.
namespace Android.Widget
{
    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();

        bool IsEnabled(int position);
    }
}
