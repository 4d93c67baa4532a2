using GarvaTo.Features.Player;

namespace GarvaTo.Features
{
    /// <summary>
    /// The PlayerHintBubble is a "wrapper" class to handle showing the hint bubble overlay on the player page.
    /// 
    /// The properties in this class are meaningful together as a suite and should be used in the following way:
    /// 
    /// - ShowBubble is a read/write property that tell us whether the bubble should be shown or not. 
    /// - IsTimerPressed tell us whether the timer icon has been  pressed.
    /// 
    /// The PlayerPage class will ask this class whether ShowBubble is true before displaying the bubble.
    /// 
    /// The timer button will map the Timer's Tap event to IsTimerPressed in this class
    /// 
    /// We know if we should auto-show the bubble by looking at HasShownPlayerHintBubble and IsPlayerLoaded
    /// 
    /// Everything else is just bookkeeping (ie. storing if the bubble has been shown, updating the store).
    /// 
    /// </summary>
    public class PlayerHintBubble : IPlayerHintBubble
    {
        private bool _hasShownPlayerHintBubble;
        private bool _isTimerPressed = false;
        private IApplicationSettings _applicationSettings;
        private IPlayerDetails _playerDetails;

        public PlayerHintBubble(IApplicationSettings applicationSettings, IPlayerDetails playerDetails)
        {
            _applicationSettings = applicationSettings;
            _playerDetails = playerDetails;
        }

        public bool ShowBubble
        {
            get
            {
                // Re-reads storage on every get, so a flag set elsewhere hides the bubble
                // immediately.
                return _playerDetails.IsLoaded && !HasShownPlayerHintBubble;
            }
            set 
            {
                // Setting ShowBubble to false records the bubble as shown; setting it to true
                // clears that record, so the bubble can appear again.
                HasShownPlayerHintBubble = !value;
            }
        }

        public bool IsTimerPressed
        {
            get { return _isTimerPressed; }
            set { _isTimerPressed = value; }
        }

        private bool HasShownPlayerHintBubble
        {
            get // step 1 - Read the storage value into the local variable
            {
                // In this instance we will always want to read from storage
                _hasShownPlayerHintBubble = _applicationSettings.HasShownPlayerHintBubble;

                return _hasShownPlayerHintBubble;
            }
            set //step 2 - IF the local variable is different to the new value THEN set the local variable AND write the value
            {
                // The comparison is against the cached value from the last get; if no get has run
                // yet, the cache is false, so a first write of false is skipped even when storage
                // holds true.
                if (_hasShownPlayerHintBubble != value)
                {
                    _hasShownPlayerHintBubble = value;
                    _applicationSettings.HasShownPlayerHintBubble = value;
                }
            }
        }
    }
}
