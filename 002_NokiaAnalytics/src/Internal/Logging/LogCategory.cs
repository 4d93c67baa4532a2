using System;

namespace Nokia.Analytics.Internal.Logging
{
    [Flags]
    internal enum LogCategory : long
    {
        /// <summary>
        /// The negative members are not bit flags. In two's complement Any (-1) has every bit set,
        /// so it covers every positive category.
        /// </summary>
        Unknown                 = 0 - 5,
        Exception               = 0 - 4,
        Critical                = 0 - 3,
        Warning                 = 0 - 2,
        Any                     = 0 - 1,

        /// <summary>
        /// These categories run past 32 bits, which is why the underlying type is long.
        /// </summary>
        None                    = 0x00000000,

        // Generic storage stuff
        Store                   = 0x00000001,

        // Serialization (basic)
        Serialization           = 0x00000002,

        // Serialization (more complex formatting, Guids, Enums)
        JsonStructure           = 0x00000004,

        // Serialization (JSon)
        JsonPayload             = 0x00000008,

        // For public API calls
        APIInterface            = 0x00000010,
        APIValidation           = 0x00000020,

        // Analytics self-diagnostic metrics
        Metrics                 = 0x00000100,

        // For task framework stuff
        TaskFramework           = 0x00001000,
        TaskObjects             = 0x00002000,
        // The name the classes shared with Nokia.InAppAnalytics use for it
        Tasks                   = TaskObjects,

        // For queue stuff
        TaskQueue               = 0x00004000,
        TaskQueueDump           = 0x00008000,

        // For web requests
        WebRequests             = 0x00010000,
        WebOperations           = 0x00020000,
        
        // For OTA config
        OTAConfig               = 0x00040000,

        // For Analytics API client state related components
        ClientData              = 0x00100000,
        
        // For Analytics API global state related components
        GlobalData              = 0x00200000,
        
        // For App/client usage privacy settings
        PrivacyLogic            = 0x01000000,
        
        // For locating registry values to determine FUE or 
        // User Consent for application feature usage
        PrivacyRegistry         = 0x02000000,

        // For data migration logic
        Migration               = 0x10000000,

        // For HandleManager stuff
        HandleManager           = 0x20000000,

        // For Rule stuff
        Rules                   = 0x40000000,

        // Misc
        BusinessLogic           = 0x80000000,

        /// <summary>
        /// Misc is 2^32, the first value that does not fit in 32 bits.
        /// </summary>
        Misc                    = 0x100000000,

        // Testing flags
        TestCase                = 0x1000000000,
        TestCode                = 0x2000000000,

        // Marker lines (a row of X, ! or * in the log)
        XXX                     = 0x10000000000,
        BangBangBang            = 0x20000000000,
        HashHashHash            = 0x40000000000,
    }
}
