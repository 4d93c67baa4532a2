// Stand-in for Windows.ApplicationModel.DataTransfer.DataRequest (Windows Runtime): answered when the
// handlers have returned and every deferral is complete.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataRequest
    {
        private readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private int open = 1;

        internal DataRequest()
        {
            this.Data = new DataPackage();
            this.Deadline = DateTimeOffset.Now.AddSeconds(30);
        }

        public DataPackage Data { get; set; }

        public DateTimeOffset Deadline { get; private set; }

        /// <summary>The text given to FailWithDisplayText, when the app could not share.</summary>
        public string FailureText { get; private set; }

        internal Task Answered
        {
            get { return this.done.Task; }
        }

        public void FailWithDisplayText(string value)
        {
            this.FailureText = value;
        }

        public DataRequestDeferral GetDeferral()
        {
            Interlocked.Increment(ref this.open);
            int completed = 0;
            return new DataRequestDeferral(() =>
            {
                if (Interlocked.Exchange(ref completed, 1) == 0)
                {
                    this.Release();
                }
            });
        }

        internal void Release()
        {
            if (Interlocked.Decrement(ref this.open) == 0)
            {
                this.done.TrySetResult(true);
            }
        }
    }
}
