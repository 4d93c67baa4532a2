using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Strings;

namespace Nokia.Entertainment.Music.Client.Views.Settings
{
    /// <summary>
    /// The feedback flyout (net promoter score survey): how likely the user is to recommend the
    /// app, a comment, and an optional e-mail address to be contacted on.
    /// </summary>
    internal sealed partial class NetPromoterScoreEntry
    {
        public NetPromoterScoreEntry()
        {
            InitializeComponent();
            DataContext = Kernel_NetPromoterScoreViewModel.Get();
            RatingLabel.Text = Translation.NPSRatingSliderLabel;
            CommentsLabel.Text = Translation.NPSCommentBoxLabel;
            EmailContactCheckBox.Content = Translation.NPSEmailContact;
            SubmitButton.Content = Translation.NPSTapMessage;
        }

        // The button sends the survey while the view model allows it (SubmitEnabled: a rating given, online).
        private void OnSubmitClick(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            ((ViewModels.NetPromoterScore.NetPromoterScoreViewModel)DataContext).SubmitCommand.Execute(null);
        }
    }
}
