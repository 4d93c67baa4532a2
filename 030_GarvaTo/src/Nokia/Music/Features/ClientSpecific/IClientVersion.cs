/*
 * Single-method contract that returns the client version as a string.
 */
namespace Nokia.Music.Features.ClientSpecific
{
    public interface IClientVersion
    {
        string GetClientVersion();
    }
}
