using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using Nokia.Entertainment.Music.Client.DependencyInjection;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    sealed class ExtendedComboBox : ComboBox
    {
        #region Methods

        /// <summary>
        /// Event to select the first item in the list.
        /// </summary>
        /// <param name="sender">item that loses focus.</param>
        /// <param name="routedEventArgs">parameter for the event sent</param>
        private void OnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // This acts only when nothing is selected. The final selection is still -1, but the
            // two assignments briefly select the first item, raising selection changes in between.
            if (SelectedIndex == -1)
            {
                SelectedIndex = 0;
                SelectedIndex = -1;
            }
       }
        #endregion
    }
}
