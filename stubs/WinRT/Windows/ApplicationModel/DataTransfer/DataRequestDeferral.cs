// Stand-in for Windows.ApplicationModel.DataTransfer.DataRequestDeferral (Windows Runtime).
using System;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataRequestDeferral
    {
        private readonly Action complete;

        internal DataRequestDeferral(Action complete)
        {
            this.complete = complete;
        }

        public void Complete()
        {
            this.complete();
        }
    }
}
