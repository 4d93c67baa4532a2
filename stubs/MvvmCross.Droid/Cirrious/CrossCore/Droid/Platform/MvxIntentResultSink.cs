// Stand-in for MvvmCross's intent result sink/source: activity results reach the tasks waiting for them.
using System;

namespace Cirrious.CrossCore.Droid.Platform
{
    public class MvxIntentResultSink : IMvxIntentResultSink, IMvxIntentResultSource
    {
        public void OnResult(MvxIntentResultEventArgs result)
        {
            Result?.Invoke(this, result);
        }

        public event EventHandler<MvxIntentResultEventArgs> Result;
    }
}
