// Stand-in for Cirrious.CrossCore.Droid.Platform.IMvxIntentResultSource (MvvmCross).
using System;

namespace Cirrious.CrossCore.Droid.Platform
{
    public interface IMvxIntentResultSource
    {
        event EventHandler<MvxIntentResultEventArgs> Result;
    }
}
