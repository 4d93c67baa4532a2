using System;

namespace Nokia.Analytics
{
    /// <summary>
    /// Each consent dimension has its own bit group: client consent uses the low nibble, primary
    /// consent 0x0010 to 0x0040, secondary consent 0x0100 to 0x0400. Being [Flags], one value can
    /// carry one state from each group, e.g. CC_ENABLED | PRIMARY_CONSENT_GIVEN |
    /// SECONDARY_CONSENT_NOT_REQUESTED = 0x0142.
    /// </summary>
    [Flags]
    public enum ConsentFlags
    {
        /// <summary>
        /// Client Customer consent disabled
        /// </summary>
        CC_DISABLED = 0x0001,

        /// <summary>
        /// Client Customer consent enabled
        /// </summary>
        CC_ENABLED = 0x0002,

        /// <summary>
        /// Primary consent not requested from the user
        /// </summary>
        PRIMARY_CONSENT_NOT_REQUESTED = 0x0010,

        /// <summary>
        /// Primary consent requested, but user has not consented
        /// </summary>
        PRIMARY_CONSENT_NOT_GIVEN = 0x0020,

        /// <summary>
        /// Primary consent requested, user has consented
        /// </summary>
        PRIMARY_CONSENT_GIVEN = 0x0040,

        /// <summary>
        /// Secondary consent not requested from the user
        /// </summary>
        SECONDARY_CONSENT_NOT_REQUESTED = 0x0100,

        /// <summary>
        /// Secondary consent requested, but user has not consented
        /// </summary>
        SECONDARY_CONSENT_NOT_GIVEN = 0x0200,

        /// <summary>
        /// Secondary consent requested, user has consented
        /// </summary>
        SECONDARY_CONSENT_GIVEN = 0x400        
    }

    /// <summary>
    /// Client kinds. Metrics are reported as a Middleware client (see
    /// MetricsConstants.MetricsClientType).
    /// </summary>
    public enum ClientType
    {
        /// <summary>
        /// Indicates the client is an application.
        /// </summary>
        Application,

        /// <summary>
        /// Indicates the client is a middleware. 
        /// </summary>
        Middleware
    }
}
