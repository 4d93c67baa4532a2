/*
 * A TextBox in which platform key codes 13 and 10 raise Invoked whatever the text, while other
 * keys go to the normal handler. Automation clients can raise Invoked through the Invoke pattern
 * of InvokableFrameworkElementPeer.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows;
using System.Windows.Automation;

namespace Nokia.Media.MusicClient.UIControls
{
    public class KeyInvokableTextBox : TextBox, IInvokeProvider
    {
        public event EventHandler Invoked;

        public void Invoke()
        {
            if (Invoked != null)
            {
                Invoked(this, new EventArgs());
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new InvokableFrameworkElementPeer<TextBox>(this, base.OnCreateAutomationPeer());
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.PlatformKeyCode == 13 || e.PlatformKeyCode == 10)
            {
                // Unlike KeyInvokableAutoCompleteBox, no blank-text check is made here.
                Invoke();
            }
            else
            {
                base.OnKeyUp(e);
            }
        }
    }
}
