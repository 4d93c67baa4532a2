// Stand-in helper for the Windows Runtime activation arguments: the members every activation shares.
namespace Windows.ApplicationModel.Activation
{
    public abstract class ActivatedEventArgsBase : IActivatedEventArgs
    {
        internal ActivatedEventArgsBase(ActivationKind kind, ApplicationExecutionState previousExecutionState, SplashScreen splashScreen)
        {
            this.Kind = kind;
            this.PreviousExecutionState = previousExecutionState;
            this.SplashScreen = splashScreen;
        }

        public ActivationKind Kind { get; private set; }

        public ApplicationExecutionState PreviousExecutionState { get; private set; }

        public SplashScreen SplashScreen { get; private set; }
    }
}
