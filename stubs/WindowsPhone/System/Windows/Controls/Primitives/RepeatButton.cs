// Stand-in for Silverlight's System.Windows.Controls.Primitives.RepeatButton.
namespace System.Windows.Controls.Primitives
{
    public sealed class RepeatButton : ButtonBase
    {
        public int Delay { get; set; } = 500;

        public int Interval { get; set; } = 33;
    }
}
