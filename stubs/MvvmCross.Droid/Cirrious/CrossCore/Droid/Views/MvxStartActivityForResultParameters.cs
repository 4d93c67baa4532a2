// Stand-in for Cirrious.CrossCore.Droid.Views.MvxStartActivityForResultParameters (MvvmCross).
using Android.Content;

namespace Cirrious.CrossCore.Droid.Views
{
    public class MvxStartActivityForResultParameters
    {
        public MvxStartActivityForResultParameters(Intent intent, int requestCode)
        {
            Intent = intent;
            RequestCode = requestCode;
        }

        public Intent Intent { get; private set; }

        public int RequestCode { get; private set; }
    }
}
