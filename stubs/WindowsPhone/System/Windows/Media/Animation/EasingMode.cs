// Stand-in for Silverlight's System.Windows.Media.Animation.EasingMode.
namespace System.Windows.Media.Animation
{
    public enum EasingMode
    {
        EaseOut = 0,
        EaseIn = 1,
        EaseInOut = 2,
    }
}
