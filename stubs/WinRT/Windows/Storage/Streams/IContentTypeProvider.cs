// Stand-in for Windows.Storage.Streams.IContentTypeProvider (Windows Runtime).
namespace Windows.Storage.Streams
{
    public interface IContentTypeProvider
    {
        string ContentType { get; }
    }
}
