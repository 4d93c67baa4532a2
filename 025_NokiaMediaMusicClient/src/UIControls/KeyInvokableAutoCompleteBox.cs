/*
 * Extends AutoCompleteBox so that releasing platform key 13 or 10 over non-blank text raises the
 * Invoked event. UI automation can raise the same event through the Invoke pattern exposed by
 * InvokableFrameworkElementPeer.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;

namespace Nokia.Media.MusicClient.UIControls
{
    public class KeyInvokableAutoCompleteBox : AutoCompleteBox, IInvokeProvider
    {
        public event EventHandler Invoked;

        public void ClearSearchQuery()
        {
            SelectedItem = null;

            // The template's inner TextBox is cleared as well as Text; before the template is
            // applied GetTemplateChild finds nothing, hence the null check.
            var textBox = GetTemplateChild("Text") as TextBox;

            if (textBox != null)
            {
                textBox.Text = string.Empty;
            }

            Text = string.Empty;
        }

        public void Invoke()
        {
            if (Invoked != null)
            {
                Invoked(this, new EventArgs());
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new InvokableFrameworkElementPeer<AutoCompleteBox>(this, base.OnCreateAutomationPeer());
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // These two key codes never reach the base handler, even when the text is blank and
            // nothing is invoked.
            if (e.PlatformKeyCode ==13 || e.PlatformKeyCode == 10)
            {
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    Invoke();
                }
            }
            else
            {
                base.OnKeyUp(e);
            }
        }
    }
}
