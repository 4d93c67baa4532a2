// Stand-in for Windows.Storage.Streams.IBuffer (Windows Runtime).
namespace Windows.Storage.Streams
{
    public interface IBuffer
    {
        uint Capacity { get; }
        uint Length { get; set; }
    }
}
