// Stand-in for the support library's ActionBar (title, up button, shown or hidden; backed by a toolbar when set).
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        private readonly Android.App.Activity _activity;
        private string _title;

        internal ActionBar(Android.App.Activity activity, Android.Support.V7.Widget.Toolbar toolbar)
        {
            _activity = activity;
            Toolbar = toolbar;
        }

        public Android.Support.V7.Widget.Toolbar Toolbar { get; private set; }

        public string Title
        {
            get { return Toolbar != null ? Toolbar.Title : _title ?? _activity.Title; }
            set
            {
                if (Toolbar != null) Toolbar.Title = value;
                else _title = value;
            }
        }

        public string Subtitle { get; set; }

        public bool IsShowing { get; private set; } = true;

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public bool DisplayShowTitleEnabled { get; private set; } = true;

        public float Elevation { get; set; }

        public int Height
        {
            get { return (int)(56 * StandIn.Android.Screen.Density); }
        }

        public View CustomView { get; private set; }

        public void Show()
        {
            IsShowing = true;
            if (Toolbar != null) Toolbar.Visibility = ViewStates.Visible;
        }

        public void Hide()
        {
            IsShowing = false;
            if (Toolbar != null) Toolbar.Visibility = ViewStates.Gone;
        }

        public void SetTitle(int resId)
        {
            Title = _activity.GetString(resId);
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = showHomeAsUp;
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
            DisplayShowTitleEnabled = showTitle;
        }

        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetDisplayUseLogoEnabled(bool useLogo)
        {
        }

        public void SetDisplayShowCustomEnabled(bool showCustom)
        {
        }

        public void SetLogo(int resId)
        {
        }

        public void SetIcon(int resId)
        {
        }

        public void SetHomeAsUpIndicator(int resId)
        {
        }

        public void SetBackgroundDrawable(Drawable d)
        {
        }

        public void SetCustomView(View view)
        {
            CustomView = view;
        }
    }
}
