/*
 * Backs a thumbs up/down control for a playing mix. Toggling a button calls Like, Unlike, Dislike
 * or Undislike on the injected model, and checking one button unchecks the other. The first time
 * each thumb is used, and whenever the model raises FirePlayMeFtu, a flyout shows a first-time
 * message; closing it through the command acknowledges that message on the model. The model's
 * ResetState event unchecks both buttons without sending undo calls, using _resettingState, and
 * sets visibility from IsThummableMix, while CloseFlyout only hides the flyout.
 */
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Thumbs;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.Thumbs
{
    internal sealed class ThumbsControlViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The localised texts are read once, when the view model is created.
        /// </summary>
        private readonly string _thumbsUpFtuTitle = Translation.PlayMeThumbsUpFlyoutHeading;
        private readonly string _thumbsDownFtuTitle = Translation.PlayMeThumbsDownFlyoutHeading;
        private readonly string _playMeFtuHeading = Translation.PlayMeFlyoutHeading;
        private readonly string _thumbsUpFtuBody = Translation.PlayMeThumbsUpFlyoutBody;
        private readonly string _thumbsDownFtuBody = Translation.PlayMeThumbsDownFlyoutBody;
        private readonly string _playMeFtuBody = Translation.PlayMeFlyoutBody;

        private bool _showFirstTimeThumbsUpMessage;
        private bool _showFirstTimeThumbsDownMessage;
        private bool _showFirstTimePlayMeMessage;
        private bool _showThumbsFlyout;
        private bool _thumbDownButtonChecked;
        private bool _thumbUpButtonChecked;
        private bool _thumbsVisible;
        /// <summary>
        /// True only inside OnResetState, so the unchecks it makes reach neither Unlike nor
        /// Undislike.
        /// </summary>
        private bool _resettingState;

        private string _flyoutTitle;
        private string _flyoutBody;

        private IThumbsControlModel _thumbsControlModel;

        #endregion Fields

        #region Constructors

        public ThumbsControlViewModel(IDispatcher dispatcher) : base(dispatcher)
        {
            ThumbsFlyoutClosedCommand = new DelegateCommand(OnThumbsFlyoutClosedCommand);
        }

        #endregion Constructors

        #region Properties

        [Inject]
        public IThumbsControlModel ThumbsControlModel
        {
            get
            {
                return _thumbsControlModel;
            }

            set
            {
                // Handlers are added to the assigned model on every assignment and are not removed
                // here.
                _thumbsControlModel = value;
                ThumbsControlModel.ResetState += OnResetState;
                ThumbsControlModel.CloseFlyout += OnCloseFlyout;
                ThumbsControlModel.FirePlayMeFtu += OnPlayMeFtu;
            }
        }

        public ICommand ThumbsFlyoutClosedCommand { get; private set; }

        public string FlyoutTitle
        {
            get
            {
                return _flyoutTitle;
            }
            set
            {
                SetProperty(ref _flyoutTitle, value);
            }
        }

        public string FlyoutBody
        {
            get
            {
                return _flyoutBody;
            }
            set
            {
                SetProperty(ref _flyoutBody, value);
            }
        }

        public bool ShowThumbsFlyout
        {
            get
            {
                return _showThumbsFlyout;
            }
            set
            {
                SetProperty(ref _showThumbsFlyout, value);
            }
        }

        public bool ShowFirstTimePlayMeMessage
        {
            get
            {
                return _showFirstTimePlayMeMessage;
            }

            set
            {
                // Setting any of the three first-time flags to true clears the other two, so at
                // most one is set when RegisterUserHasSeenMessage picks which to acknowledge.
                // Setting a flag to false leaves the others unchanged.
                SetProperty(ref _showFirstTimePlayMeMessage, value);

                if (value)
                {
                    ShowFirstTimeThumbsUpMessage = false;
                    ShowFirstTimeThumbsDownMessage = false;
                }
            }
        }

        public bool ShowFirstTimeThumbsUpMessage
        {
            get
            {
                return _showFirstTimeThumbsUpMessage;
            }

            set
            {
                SetProperty(ref _showFirstTimeThumbsUpMessage, value);

                if (value)
                {
                    ShowFirstTimePlayMeMessage = false;
                    ShowFirstTimeThumbsDownMessage = false;
                }
            }
        }

        public bool ShowFirstTimeThumbsDownMessage
        {
            get
            {
                return _showFirstTimeThumbsDownMessage;
            }

            set
            {
                SetProperty(ref _showFirstTimeThumbsDownMessage, value);

                if (value)
                {
                    ShowFirstTimePlayMeMessage = false;
                    ShowFirstTimeThumbsUpMessage = false;
                }
            }
        }

        public bool ThumbsVisible
        {
            get
            {
                return _thumbsVisible;
            }

            set
            {
                SetProperty(ref _thumbsVisible, value);
            }
        }

        public bool ThumbUpButtonChecked
        {
            get
            {
                return _thumbUpButtonChecked;
            }

            set
            {
                // ThumbsUp runs on every assignment, even when the value is unchanged, so
                // repeating true calls Like again.
                SetProperty(ref _thumbUpButtonChecked, value);
                ThumbsUp(value);
            }
        }

        public bool ThumbDownButtonChecked
        {
            get
            {
                return _thumbDownButtonChecked;
            }

            set
            {
                SetProperty(ref _thumbDownButtonChecked, value);
                ThumbsDown(value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// For example, with thumbs down checked, checking thumbs up first calls Like, then
        /// unchecks thumbs down, which calls Undislike through ThumbsDown(false).
        /// </summary>
        private void ThumbsUp(bool thumbUp)
        {
            if (thumbUp)
            {
                ThumbsControlModel.Like();
            }
            else
            {
                // A reset for the next track unchecks the button without unliking that track.
                if (!_resettingState)
                {
                    ThumbsControlModel.Unlike();
                }

                return;
            }

            if (ThumbDownButtonChecked)
            {
                ThumbDownButtonChecked = false;
            }

            // Once the message is acknowledged, each like sets the flyout and message flag to
            // false, which also hides a flyout that is already open.
            var hasAcknowledged = ThumbsControlModel.HasAcknowledgedThumbsUp;

            if (!hasAcknowledged)
            {
                FlyoutTitle = _thumbsUpFtuTitle;
                FlyoutBody = _thumbsUpFtuBody;
            }

            ShowThumbsFlyout = !hasAcknowledged;
            ShowFirstTimeThumbsUpMessage = !hasAcknowledged;
        }

        private void ThumbsDown(bool thumbDown)
        {
            if (thumbDown)
            {
                ThumbsControlModel.Dislike();
            }
            else
            {
                // Undislike is skipped for the unchecks OnResetState makes, while an uncheck by
                // the user still sends it.
                if (!_resettingState)
                {
                    ThumbsControlModel.Undislike();
                }

                return;
            }

            // Mirrors ThumbsUp: a dislike clears a checked like, which sends Unlike after Dislike.
            if (ThumbUpButtonChecked)
            {
                ThumbUpButtonChecked = false;
            }

            var hasAcknowledged = ThumbsControlModel.HasAcknowledgedThumbsDown;

            if (!hasAcknowledged)
            {
                FlyoutTitle = _thumbsDownFtuTitle;
                FlyoutBody = _thumbsDownFtuBody;
            }

            ShowThumbsFlyout = !hasAcknowledged;
            ShowFirstTimeThumbsDownMessage = !hasAcknowledged;
        }

        private void OnThumbsFlyoutClosedCommand()
        {
            // Closing from the view acknowledges whichever first-time message is showing; the
            // message flags themselves stay set.
            ShowThumbsFlyout = false;
            RegisterUserHasSeenMessage();
        }

        private void RegisterUserHasSeenMessage()
        {
            // Flags are checked in the order play-me, up, down, and when none is set nothing is
            // acknowledged.
            if (ShowFirstTimePlayMeMessage)
            {
                ThumbsControlModel.AcknowledgedPlayMe();
            }
            else if (ShowFirstTimeThumbsUpMessage)
            {
                ThumbsControlModel.AcknowledgedThumbsUp();
            }
            else if (ShowFirstTimeThumbsDownMessage)
            {
                ThumbsControlModel.AcknowledgedThumbsDown();
            }
        }

        private void OnResetState()
        {
            // The flag must be raised before the unchecks, because each one runs ThumbsDown(false)
            // or ThumbsUp(false).
            _resettingState = true;

            if (ThumbDownButtonChecked)
            {
                ThumbDownButtonChecked = false;
            }

            if (ThumbUpButtonChecked)
            {
                ThumbUpButtonChecked = false;
            }

            ThumbsVisible = ThumbsControlModel.IsThummableMix;
            _resettingState = false;
        }

        private void OnCloseFlyout()
        {
            // Hides the flyout without acknowledging any first-time message.
            ShowThumbsFlyout = false;
        }

        private void OnPlayMeFtu()
        {
            // The text is set before the flag, so the flyout opens with play-me content, and
            // setting the flag clears both thumb messages.
            FlyoutTitle = _playMeFtuHeading;
            FlyoutBody = _playMeFtuBody;
            ShowFirstTimePlayMeMessage = true;
            ShowThumbsFlyout = true;
        }
        #endregion Methods
    }
}
