// Stand-in for Silverlight's System.Windows.Controls.ControlTemplate.
namespace System.Windows.Controls
{
    public sealed class ControlTemplate : FrameworkTemplate, StandIn.Xaml.Core.ITargetTyped
    {
        public Type TargetType { get; set; }
    }
}
