// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskProgressEventArgs (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Background
{
    public sealed class BackgroundTaskProgressEventArgs
    {
        internal BackgroundTaskProgressEventArgs(Guid instanceId, uint progress)
        {
            this.InstanceId = instanceId;
            this.Progress = progress;
        }

        public Guid InstanceId { get; private set; }

        public uint Progress { get; private set; }
    }
}
