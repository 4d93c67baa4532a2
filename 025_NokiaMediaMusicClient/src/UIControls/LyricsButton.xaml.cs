/*
 * Wraps an inner button, ActualLyricsButton, declared in the XAML, and exposes two bindable
 * properties. Setting Command forwards the new value to that inner button through the change
 * callback, so a command bound on the outer control runs when the inner button is pressed.
 * LyricDisplay is only stored; nothing in this code-behind reacts to it.
 */
namespace Nokia.Media.MusicClient.UIControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Nokia.Media.MusicClient.ViewModels.Lyrics;

    public partial class LyricsButton : UserControl
    {
        /// <summary>
        /// Default is null. The callback runs on every actual change, including a reset to null,
        /// which also clears the inner button's command.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
                                                       "Command",
                                                       typeof(ICommand),
                                                       typeof(LyricsButton),
                                                       new PropertyMetadata(null, OnCommandChanged));

        public static readonly DependencyProperty LyricDisplayProperty = DependencyProperty.Register(
                                                       "LyricDisplay",
                                                       typeof(LyricDisplayType),
                                                       typeof(LyricsButton),
                                                       null);

        public LyricsButton()
        {
            InitializeComponent();
        }

        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        public LyricDisplayType LyricDisplay
        {
            get { return (LyricDisplayType) GetValue(LyricDisplayProperty); }
            set { SetValue(LyricDisplayProperty, value); }
        }

        /// <summary>
        /// The cast has no check; the property is registered on LyricsButton, so the callback
        /// receives instances of this control.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var lyricsButton = (LyricsButton)d;
            lyricsButton.ActualLyricsButton.Command = (ICommand)e.NewValue;
        }
    }
}
