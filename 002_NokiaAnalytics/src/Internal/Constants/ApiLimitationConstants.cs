/*
 * Upper and lower bounds on the sizes and counts the analytics API accepts. They are compile-time
 * constants, so their values are built into each place that uses them. The numbers are not read
 * from configuration at run time.
 */
using System;

namespace Nokia.Analytics.Internal.Constants
{
    internal static class ApiLimitationConstants
    {
        /// <summary>
        /// Equals the 30 client keys plus the 10 internal keys below.
        /// </summary>
        internal const Int32 MAXIMUM_CUSTOM_PARAMETER_DISCRETE_KEYS = 40;
        internal const Int32 MAXIMUM_CUSTOM_PARAMETER_CLIENT_KEYS = 30;
        internal const Int32 MAXIMUM_CUSTOM_PARAMETER_API_INTERNAL_KEYS = 10;
        internal const Int32 MAXIMUM_CUSTOM_PARAMETER_KEY_LENGTH = 255;
        internal const Int32 MAXIMUM_VALUE_LENGTH = 1000;
        internal const Int32 MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH = 100;
        /// <summary>
        /// Paired with MINIMUM_MCCMNC_LENGTH, this gives a 5 to 6 character range.
        /// </summary>
        internal const Int32 MAXIMUM_MCCMNC_LENGTH = 6;
        internal const Int32 MINIMUM_MCCMNC_LENGTH = 5;
        internal const Int32 MAXIMUM_CLIENT_VERSION_LENGTH = 32;
        internal const Int32 MAXIMUM_CLIENT_NAME_LENGTH = 32;
        internal const Int32 MAXIMUM_CLIENT_KEY_LENGTH = 100;
        internal const Int32 MAXIMUM_APP_LANGUAGE_LENGTH = 6;
        internal const Int32 MINIMUM_APP_LANGUAGE_LENGTH = 5;
        internal const Int32 MAXIMUM_EVENTS_IN_COUNTERS = 100;
        internal const Int32 MAXIMUM_SIMULTANEOUS_CLIENTS = 10;
    }
}
