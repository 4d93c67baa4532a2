/*
 * Lists consent transitions. None is first, so it is the default value.
 */
namespace Nokia.Analytics.Internal.Privacy.Consent.Framework
{
    internal enum ConsentChanges
    {
        None,
        UserOptedIn,
        UserOptedOut,
        AppFirstTimeUse,
        AppDisabledLogging
    }
}
