// Stand-in for Windows.Media.PlayTo.PlayToConnectionStateChangedEventArgs (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToConnectionStateChangedEventArgs
    {
        internal PlayToConnectionStateChangedEventArgs(PlayToConnectionState previousState, PlayToConnectionState currentState)
        {
            this.PreviousState = previousState;
            this.CurrentState = currentState;
        }

        public PlayToConnectionState PreviousState { get; private set; }

        public PlayToConnectionState CurrentState { get; private set; }
    }
}
