/*
 * A popup with a title and body, shown over a half-transparent black overlay and styled from the
 * app resource GenericToastMessageStyle. Show and OnCompleted work as a pair. When the host page
 * is an AnimatedBasePage, Show marks it as having a dialog open and hides its application bar,
 * remembering whether the bar was visible. OnCompleted clears the flag and restores that
 * visibility before the base completion runs.
 */
namespace Nokia.Media.MusicClient.UIControls.Toast
{
    using System.Windows;
    using System.Windows.Media;
    using Coding4Fun.Toolkit.Controls;
    using Nokia.Media.MusicClient.UIControls.Transitions;
    using Nokia.Utilities.Phone.Notification;

    public class GenericMessage : MessageBase
    {
        /// <summary>
        /// The "Unknown" default lasts only until the constructor assigns the passed value, even
        /// when that value is null.
        /// </summary>
        public static readonly DependencyProperty MessageProperty
                                   = DependencyProperty.Register(
                                                "Message",
                                                typeof(string),
                                                typeof(GenericMessage),
                                                new PropertyMetadata("Unknown"));

        public static readonly DependencyProperty TitleProperty
                                   = DependencyProperty.Register(
                                                "Title",
                                                typeof(string),
                                                typeof(GenericMessage),
                                                new PropertyMetadata("Unknown"));

        /// <summary>
        /// Null until Show finds an application bar; OnCompleted restores the bar only when this
        /// holds a value, so a page without a bar is left alone.
        /// </summary>
        private bool? _appBarVisibleWhenShown;

        public GenericMessage(string title, string message)
        {
            // An opacity of 0.5 dims the page behind the popup without hiding it.
            var overlayBrush = new SolidColorBrush(Colors.Black);
            overlayBrush.Opacity = 0.5;
            Overlay = overlayBrush;

            // If the resource is missing or is not a Style, the as-cast yields null.
            this.Style = Application.Current.Resources["GenericToastMessageStyle"] as Style;
            Title = title;
            Message = message;
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public override void OnCompleted(PopUpEventArgs<string, PopUpResult> result)
        {
            var page = base.Page as AnimatedBasePage;
            if (page != null)
            {
                page.IsDialogOpen = false;

                // Puts back the exact earlier state: for example, a bar already hidden before Show
                // stays hidden.
                if (this._appBarVisibleWhenShown.HasValue && (page.ApplicationBar != null))
                {
                    page.ApplicationBar.IsVisible = this._appBarVisibleWhenShown.Value;
                }
            }
            base.OnCompleted(result);
        }

        public override void Show()
        {
            base.Show();

            // The page is looked up after base.Show. The bar's current visibility is saved before
            // it is hidden, so OnCompleted can restore it.
            var page = base.Page as AnimatedBasePage;
            if (page != null)
            {
                page.IsDialogOpen = true;

                if(page.ApplicationBar != null)
                {
                    this._appBarVisibleWhenShown = page.ApplicationBar.IsVisible;
                    page.ApplicationBar.IsVisible = false;
                }
            }
        }
    }
}
