/*
 * Creates IMusicClient instances through one parameterless factory method.
 */
namespace Nokia.Music.Private
{
    public interface IMusicClientFactory
    {
        IMusicClient Create();
    }
}
