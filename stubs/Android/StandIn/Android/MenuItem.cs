// Stand-in support: an item of an options, context or popup menu.
using System;
using Android.Graphics.Drawables;
using Android.Views;

namespace StandIn.Android
{
    public sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        private readonly Menu _menu;
        private IMenuItemOnMenuItemClickListener _clickListener;

        internal MenuItem(Menu menu, int groupId, int itemId, int order, string title)
        {
            _menu = menu;
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int ItemId { get; private set; }

        public int GroupId { get; private set; }

        public int Order { get; private set; }

        public string Title { get; private set; }

        public Java.Lang.ICharSequence TitleFormatted
        {
            get { return Title == null ? null : new Java.Lang.String(Title); }
        }

        public IMenuItem SetTitle(string title) { Title = title; return this; }

        public IMenuItem SetTitle(int title) { Title = AndroidHost.Resources?.GetString(title); return this; }

        public bool IsVisible { get; private set; } = true;

        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }

        public bool IsEnabled { get; private set; } = true;

        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }

        public bool IsChecked { get; private set; }

        public bool IsCheckable { get; private set; }

        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }

        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }

        public Drawable Icon { get; private set; }

        public IMenuItem SetIcon(int iconRes) { Icon = iconRes == 0 ? null : new ResourceDrawable(iconRes); return this; }

        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }

        public ShowAsAction ShowAsAction { get; private set; }

        public void SetShowAsAction(ShowAsAction actionEnum) { ShowAsAction = actionEnum; }

        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum) { ShowAsAction = actionEnum; return this; }

        public View ActionView { get; private set; }

        public IMenuItem SetActionView(View view) { ActionView = view; return this; }

        public IMenuItem SetActionView(int resId)
        {
            ActionView = global::Android.Views.LayoutInflater.From(_menu.Context).Inflate(resId, null);
            return this;
        }

        /// <summary>An action view class from the menu file (app:actionViewClass), created when first asked for.</summary>
        internal Type ActionViewClass { get; set; }

        public bool HasSubMenu
        {
            get { return SubMenu != null; }
        }

        public ISubMenu SubMenu { get; internal set; }

        public IContextMenuContextMenuInfo MenuInfo { get; internal set; }

        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
        {
            _clickListener = menuItemClickListener;
            return this;
        }

        public bool IsActionViewExpanded { get; private set; }

        public event EventHandler ActionViewExpanded;

        public event EventHandler ActionViewCollapsed;

        public bool ExpandActionView()
        {
            if (IsActionViewExpanded) return false;
            IsActionViewExpanded = true;
            ActionViewExpanded?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public bool CollapseActionView()
        {
            if (!IsActionViewExpanded) return false;
            IsActionViewExpanded = false;
            ActionViewCollapsed?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>Runs the item's own click listener; false when it has none or it didn't handle the click.</summary>
        internal bool InvokeListener()
        {
            return _clickListener != null && _clickListener.OnMenuItemClick(this);
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
