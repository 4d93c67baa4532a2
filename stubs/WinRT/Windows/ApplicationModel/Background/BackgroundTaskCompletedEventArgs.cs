// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskCompletedEventArgs (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Background
{
    public sealed class BackgroundTaskCompletedEventArgs
    {
        private readonly Exception error;

        internal BackgroundTaskCompletedEventArgs(Guid instanceId, Exception error)
        {
            this.InstanceId = instanceId;
            this.error = error;
        }

        public Guid InstanceId { get; private set; }

        /// <summary>Throws the error the task ended with, if any.</summary>
        public void CheckResult()
        {
            if (this.error != null)
            {
                throw this.error;
            }
        }
    }
}
