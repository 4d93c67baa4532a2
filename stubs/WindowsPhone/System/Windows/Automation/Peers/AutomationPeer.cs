// Stand-in for Silverlight's System.Windows.Automation.Peers.AutomationPeer (no accessibility client here; answers from the *Core methods).
namespace System.Windows.Automation.Peers
{
    public abstract class AutomationPeer : DependencyObject
    {
        public virtual object GetPattern(PatternInterface patternInterface) => null;

        public AutomationControlType GetAutomationControlType() => GetAutomationControlTypeCore();

        public string GetClassName() => GetClassNameCore();

        public string GetName() => GetNameCore();

        protected virtual AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.Custom;

        protected virtual string GetClassNameCore() => "";

        protected virtual string GetNameCore() => "";
    }
}
