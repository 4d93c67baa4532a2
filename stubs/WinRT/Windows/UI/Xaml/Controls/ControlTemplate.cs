// Stand-in for Windows.UI.Xaml.Controls.ControlTemplate. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ControlTemplate : FrameworkTemplate, StandIn.Xaml.Core.ITargetTyped
    {
        public Type TargetType { get; set; }
    }
}
