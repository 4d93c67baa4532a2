/*
 * Handles the player's transport buttons and seek slider. Slider value changes are passed to the
 * player as seek positions only between the slider's seek start and seek finish callbacks. Special
 * key presses on the play, pause and skip buttons set visual states and record which button was
 * used. When PlayState becomes Playing or Paused, that record decides which button gets focus.
 * Inside a MiniPlayer, the key handlers, window-size handling and focus moves are skipped.
 */
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Nokia.Entertainment.Music.Client.UserControls;
using Nokia.Entertainment.Music.Client.ViewModels;
using Nokia.Music.Features.Player;

namespace Nokia.Entertainment.Music.Client.Views.Player
{
    internal sealed partial class PlayerTransportControls : MusicUserControl
    {
        private readonly PlayerViewModel _playerViewModel;
        /// <summary>
        /// True between the slider's seek start and seek finish callbacks.
        /// </summary>
        private bool _isSeeking;
        /// <summary>
        /// These flags record which special key press came before the next play-state change, so
        /// focus can go back to that button.
        /// </summary>
        private bool _playPressed;
        private bool _skipBwdPressed;
        private bool _skipFwdPressed;

        private bool ParentIsMiniPlayer
        {
            get
            {
                // Checks the grandparent, not the direct parent, for a MiniPlayer.
                var parent = VisualTreeHelper.GetParent(this);
                if (parent == null)
                    return false;

                return VisualTreeHelper.GetParent(parent) is MiniPlayer;
            }
        }

        private bool UserHasTouchedControls
        {
            get
            {
                return _skipFwdPressed || _skipBwdPressed || _playPressed;
            }
        }

        private void SeekSliderValueChanged(object sender, Windows.UI.Xaml.Controls.Primitives.RangeBaseValueChangedEventArgs e)
        {
            if (_isSeeking)
            {
                // Only moves made while seeking reach the player, and other value changes, such as
                // those from playback, are ignored.
                _playerViewModel.Player.SetSeekPosition(e.NewValue);
            }
        }

        private void SeekSliderOnSeekStarted()
        {
            _isSeeking = true;
        }

        private void SeekSliderOnSeekFinished()
        {
            _isSeeking = false;
        }

        private void OnPlayButtonPressed()
        {
              // Pressing play gives the pause button its focused look before the play state
              // changes.
              VisualStateManager.GoToState(Pause, "Focused", true);
            _playPressed = true;
        }

        private void OnPauseButtonPressed()
        {
             VisualStateManager.GoToState(Play, "Focused", true);
        }

        private void OnSkipButtonPressed()
        {
            VisualStateManager.GoToState(Play, "Focused", true);
            
            _skipFwdPressed = true;
        }

        private void OnSkipBackButtonPressed()
        {
            VisualStateManager.GoToState(Pause, "Focused", true);  
            _skipBwdPressed = true;
        }

        private void SetCorrectFocus(string propertyName)
        {
            if (propertyName == "PlayState" && _playerViewModel.Player.PlayState == MediaElementState.Playing)
            {
                // A Playing state with no recorded press, such as one started elsewhere, also
                // moves focus to Pause.
                if (_playPressed || !UserHasTouchedControls)
                {
                    Pause.Focus(FocusState.Programmatic);
                    _playPressed = false;            
                }
                else if (_skipFwdPressed)
                {
                    // SkipForward may be hidden, in which case Pause gets focus. Only the flag of
                    // the branch taken is cleared.
                    if (SkipForward.Visibility == Visibility.Visible)
                    {
                        SkipForward.Focus(FocusState.Programmatic);
                    }
                    else
                    {
                        Pause.Focus(FocusState.Programmatic);
                    }
                    _skipFwdPressed = false;
                }
                else if (_skipBwdPressed)
                {
                    // SkipBack may be disabled, in which case focus falls back to Pause.
                    if (SkipBack.IsEnabled)
                    {
                        SkipBack.Focus(FocusState.Programmatic);
                    }
                    else
                    {
                        Pause.Focus(FocusState.Programmatic);
                    }
                    _skipBwdPressed = false;
                }
            }
            else if (propertyName == "PlayState" && _playerViewModel.Player.PlayState == MediaElementState.Paused)
            {
                // Paused always focuses Play and leaves the press flags unchanged.
                Play.Focus(FocusState.Programmatic);
            }
        }

        protected override void AttachEventHandlers()
        {
            // Mini player instances get no key handlers or window-size handler.
            if (!ParentIsMiniPlayer)
            {

                Play.SpecialKeyPressed += OnPlayButtonPressed;
                Pause.SpecialKeyPressed += OnPauseButtonPressed;
                SkipForward.SpecialKeyPressed += OnSkipButtonPressed;
                SkipBack.SpecialKeyPressed += OnSkipBackButtonPressed;
                Window.Current.SizeChanged += OnCurrentWindowSizeChanged;
            }
        }

        protected override void RemoveEventHandlers()
        {
            Play.SpecialKeyPressed -= OnPlayButtonPressed;
            Pause.SpecialKeyPressed -= OnPauseButtonPressed;
            SkipForward.SpecialKeyPressed -= OnSkipButtonPressed;
            SkipBack.SpecialKeyPressed -= OnSkipBackButtonPressed;

            Window.Current.SizeChanged -= OnCurrentWindowSizeChanged;
        }

        private void PlayLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (ParentIsMiniPlayer)
            {
                return;
            }
            
            // Focus goes to Play only when it is visible.
            if (Play.Visibility == Visibility.Visible)
            {

                Play.Focus(FocusState.Programmatic);
            }
        }

        private void OnCurrentWindowSizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs args)
        {
            // Example: a width of 520 collapses the queue buttons and 521 shows them. This runs
            // only when the window size changes, not at load.
            QueueButtons.Visibility = args.Size.Width <= 520d ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (ParentIsMiniPlayer)
            {
                return;
            }
            // Every property name is passed on, but SetCorrectFocus acts only on PlayState.
            SetCorrectFocus(propertyChangedEventArgs.PropertyName);
        }

        protected override void LoadedControl()
        {
            
        }
    }
}
