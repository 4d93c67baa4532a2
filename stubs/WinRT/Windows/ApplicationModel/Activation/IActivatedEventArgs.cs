// Stand-in for Windows.ApplicationModel.Activation.IActivatedEventArgs (Windows Runtime).
namespace Windows.ApplicationModel.Activation
{
    public interface IActivatedEventArgs
    {
        ActivationKind Kind { get; }
        ApplicationExecutionState PreviousExecutionState { get; }
        SplashScreen SplashScreen { get; }
    }
}
