// Stand-in for Windows.Foundation.IWwwFormUrlDecoderEntry (Windows Runtime).
namespace Windows.Foundation
{
    public interface IWwwFormUrlDecoderEntry
    {
        string Name { get; }
        string Value { get; }
    }
}
