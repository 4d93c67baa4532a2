// Stand-in for Windows.ApplicationModel.Activation.LaunchActivatedEventArgs (Windows Runtime).
namespace Windows.ApplicationModel.Activation
{
    public sealed class LaunchActivatedEventArgs : ActivatedEventArgsBase
    {
        /// <summary>Host hook: the arguments the OS gives a launch (from a tile or toast, or none).</summary>
        public LaunchActivatedEventArgs(string arguments, string tileId, ApplicationExecutionState previousExecutionState, SplashScreen splashScreen)
            : base(ActivationKind.Launch, previousExecutionState, splashScreen)
        {
            this.Arguments = arguments ?? string.Empty;
            this.TileId = tileId ?? "App";
        }

        public string Arguments { get; private set; }

        public string TileId { get; private set; }
    }
}
