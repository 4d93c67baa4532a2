// Stand-in for the Windows Runtime's running background task instance (IBackgroundTaskInstance): it
// ends when Run has returned and every deferral taken has completed.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Background
{
    internal sealed class BackgroundTaskInstance : IBackgroundTaskInstance
    {
        private readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        private int open = 1;
        private uint progress;

        public BackgroundTaskInstance(BackgroundTaskRegistration task, object triggerDetails)
        {
            this.InstanceId = Guid.NewGuid();
            this.Task = task;
            this.TriggerDetails = triggerDetails;
        }

        public event BackgroundTaskCanceledEventHandler Canceled;

        public Guid InstanceId { get; private set; }

        public BackgroundTaskRegistration Task { get; private set; }

        public object TriggerDetails { get; private set; }

        public uint SuspendedCount
        {
            get { return 0; }
        }

        public uint Progress
        {
            get
            {
                return this.progress;
            }

            set
            {
                this.progress = value;
                if (this.Task != null)
                {
                    this.Task.RaiseProgress(this.InstanceId, value);
                }
            }
        }

        /// <summary>Completes when Run has returned and all deferrals are complete.</summary>
        public Task Finished
        {
            get { return this.done.Task; }
        }

        public BackgroundTaskDeferral GetDeferral()
        {
            Interlocked.Increment(ref this.open);
            int completed = 0;
            return new BackgroundTaskDeferral(() =>
            {
                if (Interlocked.Exchange(ref completed, 1) == 0)
                {
                    this.Release();
                }
            });
        }

        /// <summary>Called when Run has returned.</summary>
        public void Release()
        {
            if (Interlocked.Decrement(ref this.open) == 0)
            {
                this.done.TrySetResult(true);
            }
        }

        public void Cancel(BackgroundTaskCancellationReason reason)
        {
            var handler = this.Canceled;
            if (handler != null)
            {
                handler(this, reason);
            }
        }
    }
}
