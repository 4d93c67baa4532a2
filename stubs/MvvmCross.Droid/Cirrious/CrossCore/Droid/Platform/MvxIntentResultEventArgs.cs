// Stand-in for Cirrious.CrossCore.Droid.Platform.MvxIntentResultEventArgs (MvvmCross).
using System;
using Android.App;
using Android.Content;

namespace Cirrious.CrossCore.Droid.Platform
{
    public class MvxIntentResultEventArgs : EventArgs
    {
        public MvxIntentResultEventArgs(int requestCode, Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; private set; }

        public Result ResultCode { get; private set; }

        public Intent Data { get; private set; }
    }
}
