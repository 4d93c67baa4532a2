// Stand-in for Windows.Media.PlayTo.PlayToSource (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToSource
    {
        public PlayToSource()
        {
            this.Connection = new PlayToConnection();
        }

        public PlayToConnection Connection { get; private set; }
    }
}
