// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskBuilder (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Background
{
    public sealed class BackgroundTaskBuilder
    {
        private IBackgroundTrigger trigger;

        public string Name { get; set; }

        public string TaskEntryPoint { get; set; }

        public void SetTrigger(IBackgroundTrigger trigger)
        {
            this.trigger = trigger;
        }

        public BackgroundTaskRegistration Register()
        {
            if (string.IsNullOrEmpty(this.Name))
            {
                throw new ArgumentException("A background task needs a name.");
            }

            if (this.trigger == null)
            {
                throw new ArgumentException("A background task needs a trigger.");
            }

            return BackgroundTaskRegistration.Add(this.Name, this.TaskEntryPoint, this.trigger.ToString());
        }
    }
}
