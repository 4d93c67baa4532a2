// Stand-in for Windows.UI.Xaml.Controls.Primitives.RepeatButton. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls.Primitives
{
    public sealed class RepeatButton : ButtonBase
    {
        public int Delay { get; set; } = 500;

        public int Interval { get; set; } = 33;
    }
}
