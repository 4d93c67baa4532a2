/*
 * Wraps a control's default automation peer so UI automation gets the Invoke pattern from the
 * owner control itself, while every other pattern and the control type come from the wrapped peer.
 * The reported class name is the type argument's name.
 */
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows;

namespace Nokia.Media.MusicClient.UIControls
{
    public class InvokableFrameworkElementPeer<T> : FrameworkElementAutomationPeer where T : UIElement
    {
        private AutomationPeer _basePeer;

        public InvokableFrameworkElementPeer(T owner, AutomationPeer basePeer)
            : base(owner as FrameworkElement)
        {
            _basePeer = basePeer;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Invoke)
            {
                // Yields null when the owner does not implement IInvokeProvider.
                return Owner as IInvokeProvider;
            }

            else if (_basePeer != null)
            {
                return _basePeer.GetPattern(patternInterface);
            }

            return null;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return _basePeer.GetAutomationControlType();
        }

        protected override string GetClassNameCore()
        {
            return typeof(T).Name;
        }
    }
}
