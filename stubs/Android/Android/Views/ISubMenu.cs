// Stand-in for android.view.SubMenu.
namespace Android.Views
{
    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }

        ISubMenu SetHeaderTitle(string title);
    }
}
