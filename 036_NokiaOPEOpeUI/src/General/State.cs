/*
 * Checkout screen states: Normal and Loading hide the application bar, and each fullscreen error
 * state shows its own set of buttons.
 */
namespace Nokia.OPE.OpeUI.General
{
    public enum State
    {
        Normal,

        Loading,

        FullscreenFatalError,

        FullscreenTransientError,

        FullscreenNonTransientError
    }
}
