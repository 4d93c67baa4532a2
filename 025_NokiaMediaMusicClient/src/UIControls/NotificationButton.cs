/*
 * A Button whose template shows a counter badge. Both the Counter dependency property (default 0)
 * and any content change run Update. Update shows the template's CounterTextBlock only for
 * positive counts and writes the number in invariant culture. Until OnApplyTemplate has found that
 * text block, Update does nothing; it then runs once to catch up with earlier values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Nokia.Media.MusicClient.UIControls
{
    public class NotificationButton : Button
    {
        public static readonly DependencyProperty CounterProperty =
            DependencyProperty.Register(
                "Counter",
                typeof(int),
                typeof(NotificationButton),
                new PropertyMetadata(0, PropertyChangedCallback));

        private TextBlock _counterTextBlock;

        public NotificationButton()
        {
            // Set default style
            DefaultStyleKey = typeof(NotificationButton);
        }

        public int Counter
        {
            get { return (int)GetValue(CounterProperty); }
            set { SetValue(CounterProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Find TextBlock
            _counterTextBlock = GetTemplateChild("CounterTextBlock") as TextBlock;

            // Update control
            Update();
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            // Update control

            Update();
        }

        /// <summary>
        /// Static because dependency-property metadata takes a static callback; it forwards to the
        /// instance whose Counter changed.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Update control
            ((NotificationButton)dependencyObject).Update();
        }

        private void Update()
        {
            if (_counterTextBlock == null)
            {
                return;
            }

            // Auto hide if counter is zero
            // Otherwise show counter
            _counterTextBlock.Visibility = Counter > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Text is written even when the block is hidden, so zero or a negative count is set
            // but collapsed.
            _counterTextBlock.Text = Counter.ToString(CultureInfo.InvariantCulture);
        }
    }
}
