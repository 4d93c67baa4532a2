/*
 * Outcome of taking a mix offline: over the limit, already offline, or success.
 */
namespace Nokia.Music.Features.Offline
{
    public enum OfflineResult
    {
        OverLimit,
        AlreadyOffline,
        Success
    }
}
