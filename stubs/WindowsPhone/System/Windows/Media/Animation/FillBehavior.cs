// Stand-in for Silverlight's System.Windows.Media.Animation.FillBehavior.
namespace System.Windows.Media.Animation
{
    public enum FillBehavior
    {
        HoldEnd = 0,
        Stop = 1,
    }
}
