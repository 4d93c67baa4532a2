/*
 * Reports whether a network connection is currently available.
 */
namespace Nokia.Music.Private.Settings
{
    public interface INetworkStatus
    {
        bool IsNetworkAvailable { get; }
    }
}
