// Stand-in for the support library's DefaultItemAnimator (item changes take effect at once here).
namespace Android.Support.V7.Widget
{
    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }
}
