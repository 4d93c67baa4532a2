// Stand-in for Silverlight's System.Windows.Automation.Peers.FrameworkElementAutomationPeer.
namespace System.Windows.Automation.Peers
{
    public class FrameworkElementAutomationPeer : AutomationPeer
    {
        public FrameworkElementAutomationPeer(FrameworkElement owner)
        {
            Owner = owner;
        }

        public UIElement Owner { get; }

        public static AutomationPeer FromElement(UIElement element) => element is FrameworkElement fe ? new FrameworkElementAutomationPeer(fe) : null;

        public static AutomationPeer CreatePeerForElement(UIElement element) => FromElement(element);

        protected override string GetClassNameCore() => Owner?.GetType().Name ?? "";

        protected override string GetNameCore() => (Owner as FrameworkElement)?.Name ?? "";
    }
}
