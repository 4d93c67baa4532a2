/*
 * A captcha entry control that reports user actions through events. Loading resets it to an idle
 * state: the overlay and wait indicators are hidden, and the text box is enabled and cleared.
 * Continue shows the overlay, starts the progress animation and raises Captcha with the typed
 * text. Refresh raises CaptchaRefresh, and Cancel only hides the overlay. Each key release in the
 * text box enables Continue when the box holds text and disables it when the box is empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace Nokia.Noa.Sdk.UI
{
    internal partial class SecurityCheck : UserControl
    {
        internal delegate void SignedInButtonClicked();

        internal event SignedInButtonClicked SignedInButtonClick;

        internal delegate void CaptchaInputHandler(string captchaText);

        internal delegate void CaptchaRefreshClicked();

        internal event CaptchaInputHandler Captcha;

        internal event CaptchaRefreshClicked CaptchaRefresh;

        internal SecurityCheck()
        {
            InitializeComponent();
        }

        #region EventHandlers
		
        private void SecurityCheck_Loaded(object sender, RoutedEventArgs e)
        {
            // Hide the overlay canvas
            overlayCanvas.Visibility = Visibility.Collapsed;
            SignInProgressBar.IsIndeterminate = false;
            PleaseWait.Visibility = Visibility.Collapsed;
            Captchatext.IsEnabled = true;

            SignInProgressBar.Visibility = Visibility.Collapsed;
            Captchatext.Text = string.Empty;
        }

        private void ContinueButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // make the overlay canvas visible
            overlayCanvas.Visibility = Visibility.Visible;
            // Start the indefinite progress-bar
            SignInProgressBar.IsIndeterminate = true;
            if (Captcha != null)
            {
                Captcha(Captchatext.Text.ToString());
            }
        }

        /// <summary>
        /// Re-enables the text box before asking subscribers for a new captcha.
        /// </summary>
        private void refreshCaptcha_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Captchatext.IsEnabled = true;
            if (CaptchaRefresh != null)
            {
                CaptchaRefresh();
            }
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Hide the overlay canvas
            overlayCanvas.Visibility = Visibility.Collapsed;
        }

        private void TextKeyUp(object sender, KeyEventArgs e)
        {
            var txtBox = sender as TextBox;
            // The length check runs on every key release, so deleting the last character disables
            // Continue again.
            if (txtBox == Captchatext)
            {
                if (Captchatext.Text.Length > 0)
                    ContinueButton.IsEnabled = true;
                else
                    ContinueButton.IsEnabled = false;
            }
            // Enter moves focus from the text box to this control instead of submitting; Continue
            // still has to be tapped.
            if (txtBox == Captchatext && e.Key == Key.Enter)
            {
                this.Focus();
            }
        }

        private void SignedInButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SignedInButtonClick();
        }
		
		#endregion
    }
}
