/*
 * Declares a timer callback delegate that receives one untyped state object.
 */
using Nokia.Analytics.Internal.Platform.Storage;

namespace Nokia.Analytics.Internal.Platform
{
    internal delegate void TimerChangedHandler(object state);
}
