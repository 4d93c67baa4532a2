// Stand-in for Windows.Storage.Streams.IRandomAccessStreamWithContentType (Windows Runtime).
namespace Windows.Storage.Streams
{
    public interface IRandomAccessStreamWithContentType : IRandomAccessStream, IContentTypeProvider
    {
    }
}
