// Stand-in for android.view.ContextMenu.
namespace Android.Views
{
    public interface IContextMenu : IMenu
    {
        IContextMenu SetHeaderTitle(string title);

        IContextMenu SetHeaderTitle(int titleRes);

        void ClearHeader();
    }
}
