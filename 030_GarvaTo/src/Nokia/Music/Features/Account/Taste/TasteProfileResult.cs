/*
 * Immutable pair of a taste profile state and the player error that came with it.
 */
using Nokia.Music.Features.Player;

namespace Nokia.Music.Features.Account.Taste
{
    public struct TasteProfileResult
    {
        private readonly TasteProfileState _state;
        public TasteProfileState State { get { return _state; } }

        private readonly ErrorState _error;
        public ErrorState Error { get { return _error; } }

        public TasteProfileResult(TasteProfileState state, ErrorState error)
        {
            _state = state;
            _error = error;
        }

        /// <summary>
        /// Defaults the error to None, so callers take State as returned rather than substituting a
        /// failure state.
        /// </summary>
        public TasteProfileResult(TasteProfileState state)
            : this(state, ErrorState.None) { }
    }
}
