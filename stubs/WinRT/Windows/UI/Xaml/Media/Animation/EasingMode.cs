// Stand-in for Windows.UI.Xaml.Media.Animation.EasingMode (Windows Runtime).
namespace Windows.UI.Xaml.Media.Animation
{
    public enum EasingMode
    {
        EaseOut = 0,
        EaseIn = 1,
        EaseInOut = 2,
    }
}
