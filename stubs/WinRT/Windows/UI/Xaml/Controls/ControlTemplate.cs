// Stand-in for Windows.UI.Xaml.Controls.ControlTemplate. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ControlTemplate : FrameworkTemplate
    {
        public Type TargetType { get; set; }
    }
}
