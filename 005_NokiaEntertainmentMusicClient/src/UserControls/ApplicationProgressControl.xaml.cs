/*
 * Shows an animated progress bar while the IsBusy dependency property is true and collapses it
 * otherwise. Setting IsBusy, from code or a binding, goes through the dependency property system.
 * That system calls the static change callback, which casts the sender back to this control and
 * copies the value onto the progress bar declared in the XAML.
 */
using Nokia.Entertainment.Music.Client.Models.Application;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    internal sealed partial class ApplicationProgressControl : UserControl, IApplicationProgressControl
    {
        /// <summary>
        /// The default of false raises no callback, so the bar's look before the first change comes
        /// from the XAML.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(ApplicationProgressControl), new PropertyMetadata(false, IsBusyChangedCallback));

        public ApplicationProgressControl()
        {
            InitializeComponent();
        }

        public bool IsBusy
        {
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }

            set
            {
                SetValue(IsBusyProperty, value);
            }
        }

        private static void IsBusyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            ApplicationProgressControl applicationProgressBar = (ApplicationProgressControl)dependencyObject;
            // Animation and visibility both follow IsBusy, so the hidden bar is also not
            // animating.
            applicationProgressBar._progressBar.IsIndeterminate = applicationProgressBar.IsBusy;
            applicationProgressBar._progressBar.Visibility = applicationProgressBar.IsBusy ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
