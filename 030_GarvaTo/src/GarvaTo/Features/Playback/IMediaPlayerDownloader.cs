/*
 * Reads a stream in chunks asynchronously. It supports seeking, length and content-type queries,
 * cancellation, an upper range limit and an expiry flag.
 */
using System.IO;
using System.Threading.Tasks;

namespace GarvaTo.Features.Playback
{
    public interface IMediaPlayerDownloader
    {
        Task Initialize();
        Task<int> Read(byte[] data, int length);
        Task Seek(long offset);
        Task<long> GetLength();
        long MaxRange { set; }
        Stream Stream { get; }
        void Cancel();
        Task<string> GetContentType();
        bool StreamHasExpired { get; }
    }
}
