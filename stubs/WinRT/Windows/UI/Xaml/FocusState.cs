// Stand-in for Windows.UI.Xaml.FocusState (Windows Runtime).
namespace Windows.UI.Xaml
{
    public enum FocusState
    {
        Unfocused = 0,
        Pointer = 1,
        Keyboard = 2,
        Programmatic = 3,
    }
}
