// Stand-in for Windows.ApplicationModel.SuspendingDeferral (Windows Runtime).
using System;

namespace Windows.ApplicationModel
{
    public sealed class SuspendingDeferral
    {
        private readonly Action complete;

        internal SuspendingDeferral(Action complete)
        {
            this.complete = complete;
        }

        public void Complete()
        {
            this.complete();
        }
    }
}
