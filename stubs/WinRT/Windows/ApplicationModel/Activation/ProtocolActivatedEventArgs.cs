// Stand-in for Windows.ApplicationModel.Activation.ProtocolActivatedEventArgs (Windows Runtime).
using System;

namespace Windows.ApplicationModel.Activation
{
    public sealed class ProtocolActivatedEventArgs : ActivatedEventArgsBase
    {
        /// <summary>Host hook: the app opened for a URI of its protocol.</summary>
        public ProtocolActivatedEventArgs(Uri uri, ApplicationExecutionState previousExecutionState, SplashScreen splashScreen)
            : base(ActivationKind.Protocol, previousExecutionState, splashScreen)
        {
            this.Uri = uri;
        }

        public Uri Uri { get; private set; }
    }
}
