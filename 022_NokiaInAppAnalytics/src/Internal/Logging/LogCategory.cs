/*
 * Bit-flag categories that tag each log line; LoggingManager enables a category only when every
 * bit of it is also set in its configured mask.
 */
using System;

namespace Nokia.InAppAnalytics.Internal.Logging
{
    [FlagsAttribute]
    public enum LogCategory : long
    {
        Unknown = -5,
        Exception = -4,
        Critical = -3,
        Warning = -2,
        /// <summary>
        /// Any is -1, with all bits set, so configuring Any passes the check for each positive
        /// category.
        /// </summary>
        Any = -1,
        None = 0,
        
        Store       = (1 << 0),
        Validation  = (1 << 1),
        Metrics     = (1 << 2),
        Queue       = (1 << 3),
        Tasks       = (1 << 4),
        API         = (1 << 5),
        WebRequests = (1 << 6),
        WebOperations = (1 << 7),
        Glue        = (1 << 8),
        ClientData  = (1 << 9),
        GlobalData  = (1 << 10),
        Json        = (1 << 11),
        Migration   = (1 << 12),
        OTAConfig   = (1 << 13),
        TestCode    = (1 << 14),
        Rules       = (1 << 15),
        BusinessLogic = (1 << 16)
    }
}
