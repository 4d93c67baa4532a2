// Stand-in for Windows Phone's Microsoft.Phone.Shell.PhoneApplicationService (lifecycle events raised by the host, transient state).
using System;
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService : IApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IDictionary<string, object> State { get; } = new Dictionary<string, object>();

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public IdleDetectionMode ApplicationIdleDetectionMode { get; set; }

        public StartupMode StartupMode { get; internal set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        public event EventHandler<RunningInBackgroundEventArgs> RunningInBackground;

        public void StartService(ApplicationServiceContext context)
        {
        }

        public void StopService()
        {
        }

        internal void RaiseLaunching()
        {
            StartupMode = StartupMode.Launch;
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void RaiseActivated(bool preserved)
        {
            StartupMode = StartupMode.Activate;
            Activated?.Invoke(this, new ActivatedEventArgs { IsApplicationInstancePreserved = preserved });
        }

        internal void RaiseDeactivated()
        {
            Deactivated?.Invoke(this, new DeactivatedEventArgs { Reason = DeactivationReason.UserAction });
        }

        internal void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }

        internal void RaiseRunningInBackground()
        {
            RunningInBackground?.Invoke(this, new RunningInBackgroundEventArgs());
        }
    }
}
