// Stand-in for the support library's AppCompatActivity (a support action bar, from a toolbar when one is set).
using System;
using Android.Support.V4.App;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : FragmentActivity
    {
        private ActionBar _supportActionBar;

        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ActionBar SupportActionBar
        {
            get { return _supportActionBar ?? (_supportActionBar = new ActionBar(this, null)); }
        }

        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            _supportActionBar = new ActionBar(this, toolbar);
            InvalidateOptionsMenu();
        }

        public override void SupportInvalidateOptionsMenu()
        {
            InvalidateOptionsMenu();
        }

        public bool SupportRequestWindowFeature(int featureId)
        {
            return true;
        }
    }
}
