/*
 * Shows the music library page and turns taps on its item buttons into commands on a
 * MyMusicViewModel. The view model is fetched from ViewModelLocator only after the forward-in
 * entrance animation finishes, and is then set as the DataContext. From then on, both that
 * animation's completion and OnNavigatedTo call NavigatedTo on it. GetAnimation picks a slide or
 * turnstile animator for each navigation direction. Each click handler passes the clicked button's
 * DataContext to the matching command, and does nothing until the view model exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.UIControls;
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Media.MusicClient.ViewModels.MyMusic;

namespace Nokia.Media.MusicClient.Pages.MyMusic
{
    /// <summary>
    /// Description for MyMusic.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The following table lists the localization identifiers that are available for parameterization.
    /// Their respective UX design names are included within parenthesis.
    /// </para>
    /// <list type="bullet">
    ///     <item>None.</item>
    /// </list>
    /// </remarks>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Long pages might have have lots of couplings")]
    [SuppressMessage(
        "Microsoft.StyleCop.CSharp.MaintainabilityRules",
        "SA1501:StatementMustNotBeOnSingleLine",
		Justification = "Reviewed.")]
	[SuppressMessage(
		"Microsoft.StyleCop.CSharp.ReadabilityRules",
		"SA1516:ElementsMustBeSeparatedByBlankLine",
		Justification = "Reviewed.")]
	[SuppressMessage(
		"Microsoft.StyleCop.CSharp.NamingRules",
		"SA1310:FieldNamesMustNotContainUnderscore",
		Justification = "Reviewed.")]
	[CoverageExcludeAttribute]
    public partial class MyMusic : MyMusicCore
    {
        #region Instance members

        /// <summary>
        /// Null until the first forward-in animation completes; every handler below checks it, so
        /// clicks and navigations before that point are ignored.
        /// </summary>
        private Nokia.Media.MusicClient.ViewModels.MyMusic.MyMusicViewModel _myMusicViewModel;

        /// <summary>
        /// Initializes a new instance of the MyMusic class.
        /// </summary>
        public MyMusic()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when animations have completed.
        /// Uri used for context based animations.
        /// </summary>
        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);

            // Only a forward-in entrance sets up or refreshes the view model here; other animation
            // types just get the base handling.
            if (animationType == AnimationType.NavigateForwardIn)
            {
                // Guards so the locator is asked and DataContext is assigned only once per page
                // instance; later forward-in completions reuse the same view model.
                if (_myMusicViewModel == null)
                {
                    _myMusicViewModel = ViewModelLocator.MyMusicViewModel;
                    // Because the binding source is set here, the XAML bindings stay empty while
                    // the entrance animation is still running.
                    this.DataContext = _myMusicViewModel;
                }

                // On the first arrival OnNavigatedTo has already run while the field was null, so
                // this is the only NavigatedTo call for that navigation.
                _myMusicViewModel.NavigatedTo();
            }
        }

        /// <summary>
        /// Indicates what animations to play when/if animating. supports animation Uri parameters.
        /// </summary>
        /// <param name="animationType">The desired animation to play.</param>
        /// <param name="uriToOrFrom">Where we going, if there is a <see cref="Uri"/>.</param>
        /// <returns><see cref="AnimatorHelperBase"/>.</returns>
        protected override AnimatorHelperBase GetAnimation(
            AnimationType animationType,
            Uri uriToOrFrom)
        {
            AnimatorHelperBase animation;
            // Backward-in and any unlisted type slide up, forward-out slides down, and
            // backward-out and forward-in use the matching turnstile, so the two directions of a
            // navigation pair animate differently.
            switch (animationType)
            {
                case AnimationType.NavigateBackwardIn:
                    animation = new SlideAnimator(SlideAnimator.SlideType.Up);
                    break;

                case AnimationType.NavigateBackwardOut:
                    animation = new TurnstileAnimator(TurnstileAnimator.TurnstyleType.BackwardOut);
                    break;
                case AnimationType.NavigateForwardIn:
                    animation = new TurnstileAnimator(TurnstileAnimator.TurnstyleType.ForwardIn);
                    break;

                case AnimationType.NavigateForwardOut:
                    animation = new SlideAnimator(SlideAnimator.SlideType.Down);
                    break;

                default:
                    animation = new SlideAnimator(SlideAnimator.SlideType.Up);
                    break;
            }

            // Every animator is built fresh on each call and always targets AnimationContext as
            // its root, whichever branch produced it.
            animation.RootElement = this.AnimationContext;
            return animation;
        }

        /// <summary>
        /// override for OnNavigatedTo.
        /// calls ViewModel.NavigatedTo.
        /// </summary>
        /// <param name="e"><see cref="NavigationEventArgs"/>.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Once the view model exists, each navigation to this page refreshes it here; a
            // forward-in navigation then refreshes it again when its animation completes.
            if (_myMusicViewModel != null)
            {
                _myMusicViewModel.NavigatedTo();
            }
        }

        private void AlbumNavigateBtn_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the list item it was rendered for, so that item becomes
            // the command parameter; a sender that is not a Button makes the click a no-op.
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                _myMusicViewModel.AlbumNavigateCommand.Execute(btn.DataContext);
            }
        }

        private void AlbumPlayButton_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as the album navigate handler, but runs the play command on the item
            // instead of opening its detail.
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                _myMusicViewModel.PlayAlbumCommand.Execute(btn.DataContext);
            }
        }

        private void ArtistNavigateBtn_Click(object sender, RoutedEventArgs e)
        {
            // Passes the bound artist item to the navigate command; the handlers below differ only
            // in which command of the view model they run.
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                _myMusicViewModel.ArtistNavigateCommand.Execute(btn.DataContext);
            }
        }

        private void ArtistPlayBtn_Click(object sender, RoutedEventArgs e)
        {
            // Starts playback for the artist bound to this button, through the view model's play
            // command.
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                _myMusicViewModel.PlayArtistCommand.Execute(btn.DataContext);
            }
        }

        private void GenreNavigateBtn_Click(object sender, RoutedEventArgs e)
        {
            // Opens the genre bound to this button; nothing happens before the view model is
            // created.
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                _myMusicViewModel.GenreNavigateCommand.Execute(btn.DataContext);
            }
        }

        private void GenrePlayButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                _myMusicViewModel.PlayGenreCommand.Execute(btn.DataContext);
            }
        }

        private void JumpListClosed(object sender, EventArgs e)
        {
            // Paired with JumpListOpening, so IsDialogOpen is true only while the jump list is
            // showing.
            IsDialogOpen = false;
        }

        private void JumpListOpening(object sender, EventArgs e)
        {
            IsDialogOpen = true;
        }

        private void PlaylistNavigateBtn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                // Opens the playlist whose item is bound to the clicked button.
                _myMusicViewModel.PlaylistNavigateCommand.Execute(btn.DataContext);
            }
        }

        private void PlaylistPlayButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                // Plays the bound playlist item through the view model's play command.
                _myMusicViewModel.PlayPlaylistCommand.Execute(btn.DataContext);
            }
        }

        private void SongPlayButton_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null && _myMusicViewModel != null)
            {
                // Songs have only a play action here; there is no navigate handler for them.
                _myMusicViewModel.PlaySongCommand.Execute(btn.DataContext);
            }
        }
        #endregion
    }
}
