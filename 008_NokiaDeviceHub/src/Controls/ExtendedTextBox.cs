using System.Windows.Controls;
using System.Windows.Input;

namespace Nokia.DeviceHub.Controls
{
    /// <summary>
    /// A text box that also raises EnterPressed when the user presses Enter.
    /// </summary>
    public class ExtendedTextBox : TextBox
    {
        public event System.EventHandler EnterPressed;

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.Key == Key.Enter && EnterPressed != null)
            {
                EnterPressed(this, System.EventArgs.Empty);
            }
        }
    }
}
