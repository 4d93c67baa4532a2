// Stand-in for Windows.ApplicationModel.SuspendingOperation (Windows Runtime): suspension ends when
// every deferral taken is complete (or the deadline passes).
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.ApplicationModel
{
    public sealed class SuspendingOperation
    {
        private readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private int open = 1;

        internal SuspendingOperation(DateTimeOffset deadline)
        {
            this.Deadline = deadline;
        }

        public DateTimeOffset Deadline { get; private set; }

        /// <summary>Completes when the handlers have returned and every deferral is complete.</summary>
        internal Task Finished
        {
            get { return this.done.Task; }
        }

        public SuspendingDeferral GetDeferral()
        {
            Interlocked.Increment(ref this.open);
            int completed = 0;
            return new SuspendingDeferral(() =>
            {
                if (Interlocked.Exchange(ref completed, 1) == 0)
                {
                    this.Release();
                }
            });
        }

        /// <summary>Called when the Suspending handlers have returned.</summary>
        internal void Release()
        {
            if (Interlocked.Decrement(ref this.open) == 0)
            {
                this.done.TrySetResult(true);
            }
        }
    }
}
