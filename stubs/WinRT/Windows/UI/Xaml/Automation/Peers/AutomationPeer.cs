// Stand-in for Windows.UI.Xaml.Automation.Peers.AutomationPeer. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Automation.Peers
{
    public abstract class AutomationPeer : DependencyObject
    {
    }
}
