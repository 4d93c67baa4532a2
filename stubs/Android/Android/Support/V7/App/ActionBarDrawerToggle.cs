// Stand-in for the support library's ActionBarDrawerToggle (the toolbar's drawer button opens and closes the drawer).
using Android.App;
using Android.Content.Res;
using Android.Support.V4.Widget;
using Android.Views;

namespace Android.Support.V7.App
{
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        private readonly DrawerLayout _drawerLayout;

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            _drawerLayout = drawerLayout;
        }

        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            _drawerLayout = drawerLayout;
            if (toolbar != null) toolbar.NavigationClick += (s, e) => Toggle();
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;

        private void Toggle()
        {
            if (!DrawerIndicatorEnabled) return;
            if (_drawerLayout.IsDrawerOpen((int)GravityFlags.Start)) _drawerLayout.CloseDrawers();
            else _drawerLayout.OpenDrawer((int)GravityFlags.Start);
        }

        public void SyncState()
        {
        }

        public void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null && item.ItemId == 16908332 && DrawerIndicatorEnabled)
            {
                Toggle();
                return true;
            }
            return false;
        }

        public virtual void OnDrawerOpened(View drawerView) { }

        public virtual void OnDrawerClosed(View drawerView) { }

        public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }

        public virtual void OnDrawerStateChanged(int newState) { }
    }
}
