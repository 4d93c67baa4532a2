namespace Nokia.Utilities.Phone.Application
{
    using System;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// Raises the life-cycle events of IApplicationState when told to by the application (or by the
    /// dispatcher service, which forwards the phone's own life-cycle events).
    /// </summary>
    public class ApplicationState : IApplicationState
    {
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ApplicationStateActivateEventArgs> Activated;

        public event ApplicationStateDelgate Deactivated;

        public event ApplicationStateDelgate Closing;

        public void TriggerLaunching(LaunchingEventArgs e)
        {
            var handler = this.Launching;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void TriggerActivated(ApplicationStateActivateEventArgs e)
        {
            var handler = this.Activated;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void TriggerDeactivated()
        {
            var handler = this.Deactivated;
            if (handler != null)
            {
                handler();
            }
        }

        public void TriggerClosing()
        {
            var handler = this.Closing;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
