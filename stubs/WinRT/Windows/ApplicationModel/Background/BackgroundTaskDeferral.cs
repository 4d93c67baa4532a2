// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskDeferral (Windows Runtime): the task
// counts as running until Complete is called.
using System;

namespace Windows.ApplicationModel.Background
{
    public sealed class BackgroundTaskDeferral
    {
        private readonly Action complete;

        internal BackgroundTaskDeferral(Action complete)
        {
            this.complete = complete;
        }

        public void Complete()
        {
            this.complete();
        }
    }
}
