// Stand-in for Silverlight's System.Windows.Media.Animation.ClockState.
namespace System.Windows.Media.Animation
{
    public enum ClockState
    {
        Active = 0,
        Filling = 1,
        Stopped = 2,
    }
}
