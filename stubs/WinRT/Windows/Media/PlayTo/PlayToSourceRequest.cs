// Stand-in for Windows.Media.PlayTo.PlayToSourceRequest (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToSourceRequest
    {
        internal PlayToSourceRequest()
        {
        }

        /// <summary>The source the app gave.</summary>
        public PlayToSource Source { get; private set; }

        public PlayToSourceDeferral GetDeferral()
        {
            return new PlayToSourceDeferral();
        }

        public void SetSource(PlayToSource value)
        {
            this.Source = value;
        }
    }
}
