// Stand-in for Windows.ApplicationModel.Activation.ActivationKind (Windows Runtime).
namespace Windows.ApplicationModel.Activation
{
    public enum ActivationKind
    {
        Launch = 0,
        Search = 1,
        ShareTarget = 2,
        File = 3,
        Protocol = 4,
    }
}
