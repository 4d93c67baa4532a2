namespace Nokia.Entertainment.Music.Client.UserControls
{
    using Nokia.Payments.States;
    using Windows.UI.Xaml;

    /// <summary>
    /// The payment screen's continue button: runs the current payment state's primary command when the state
    /// allows it at the time of the click (a state may change what it allows without saying so, e.g. the card
    /// list after the security code is checked).
    /// </summary>
    internal sealed partial class PaymentControl
    {
        private void OnPrimaryClick(object sender, RoutedEventArgs e)
        {
            var state = PaymentPanel.DataContext as IPaymentState;
            if (state != null && state.PrimaryCommand.CanExecute(null))
            {
                state.PrimaryCommand.Execute(null);
            }
        }
    }
}
