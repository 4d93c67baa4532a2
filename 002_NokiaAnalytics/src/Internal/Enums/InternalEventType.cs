/*
 * Internal event kinds with explicit, non-contiguous numbers, so the values cannot be assumed to
 * be consecutive.
 */
namespace Nokia.Analytics.Internal.Enums
{
    internal enum InternalEventType
    {
        ErrorEvent = 2,
        ActivityEvent = 3,
        DomainActivityEvent = 4,
        SessionStartEvent = 8,
        SessionStopEvent = 9,
        SystemEventEvent = 10,
        PrimaryDataEvent = 11,
        PrimaryDataConsentOptIn = 12,
        PrimaryDataConsentOptOut = 13
    }
}
