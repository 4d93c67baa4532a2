// Stand-in for Windows.Storage.Streams.ByteOrder (Windows Runtime).
namespace Windows.Storage.Streams
{
    public enum ByteOrder
    {
        LittleEndian = 0,
        BigEndian = 1,
    }
}
