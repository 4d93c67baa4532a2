// Stand-in for android.view.MenuItem as bound by Xamarin.Android.
using Android.Runtime;

namespace Android.Views
{
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        int GroupId { get; }

        int Order { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        IMenuItem SetTitle(string title);

        IMenuItem SetTitle(int title);

        bool IsVisible { get; }

        IMenuItem SetVisible(bool visible);

        bool IsEnabled { get; }

        IMenuItem SetEnabled(bool enabled);

        bool IsChecked { get; }

        IMenuItem SetChecked(bool @checked);

        IMenuItem SetCheckable(bool checkable);

        IMenuItem SetIcon(int iconRes);

        IMenuItem SetIcon(Android.Graphics.Drawables.Drawable icon);

        Android.Graphics.Drawables.Drawable Icon { get; }

        void SetShowAsAction(ShowAsAction actionEnum);

        IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum);

        View ActionView { get; }

        IMenuItem SetActionView(View view);

        IMenuItem SetActionView(int resId);

        bool HasSubMenu { get; }

        ISubMenu SubMenu { get; }

        IContextMenuContextMenuInfo MenuInfo { get; }

        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);

        bool ExpandActionView();

        bool CollapseActionView();

        bool IsActionViewExpanded { get; }
    }
}
