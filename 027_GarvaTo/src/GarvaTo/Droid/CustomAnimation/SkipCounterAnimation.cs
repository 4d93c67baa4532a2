using Android.Views;
using Android.Widget;
using GarvaTo.Features;
using GarvaTo.Features.Player;

namespace GarvaTo.Droid.CustomAnimation
{
    /// <summary>
    /// Shows the skips left next to the skip button when a new track starts: the count pops up,
    /// and the button is dimmed once no skip is left.
    /// </summary>
    public class SkipCounterAnimation
    {
        private const long PopDuration = 200;

        private readonly View _skipButton;
        private readonly TextView _counter;
        private readonly IPlayerDetails _playerDetails;
        private readonly IDispatcher _dispatcher;

        public SkipCounterAnimation(View skipButton, TextView counter, IPlayerDetails playerDetails, IDispatcher dispatcher)
        {
            _skipButton = skipButton;
            _counter = counter;
            _playerDetails = playerDetails;
            _dispatcher = dispatcher;
        }

        public void Start()
        {
            if (_playerDetails == null || _counter == null)
            {
                return;
            }

            _dispatcher.ToUi(() =>
            {
                var restricted = _playerDetails.IsSkipforwardRestricted || _playerDetails.AllowedSkips > 0;
                if (!restricted)
                {
                    _counter.Visibility = ViewStates.Gone;
                    return;
                }

                _counter.Text = _playerDetails.SkipsRemaining.ToString();
                _counter.Visibility = ViewStates.Visible;
                _counter.ScaleX = 0.5f;
                _counter.ScaleY = 0.5f;
                _counter.Animate().ScaleX(1f).ScaleY(1f).SetDuration(PopDuration).Start();
                if (_skipButton != null)
                {
                    _skipButton.Alpha = _playerDetails.SkipsRemaining > 0 ? 1f : 0.4f;
                }
            });
        }
    }
}
