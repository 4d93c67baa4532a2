// Stand-in for Windows.Media.PlayTo.PlayToConnectionErrorEventArgs (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToConnectionErrorEventArgs
    {
        internal PlayToConnectionErrorEventArgs(PlayToConnectionError code, string message)
        {
            this.Code = code;
            this.Message = message;
        }

        public PlayToConnectionError Code { get; private set; }

        public string Message { get; private set; }
    }
}
