namespace Nokia.Utilities.Phone.Application
{
    using System;
    using Microsoft.Phone.Shell;

    /// <summary>
    /// The application's life cycle as models see it: launched, activated again (after being away),
    /// deactivated (sent to the background) and closing.
    /// </summary>
    public interface IApplicationState
    {
        event EventHandler<LaunchingEventArgs> Launching;

        event EventHandler<ApplicationStateActivateEventArgs> Activated;

        event ApplicationStateDelgate Deactivated;

        event ApplicationStateDelgate Closing;
    }
}
