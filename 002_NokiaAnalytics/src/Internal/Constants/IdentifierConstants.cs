/*
 * Length limits and dot-separated identifier key names. The names form a hierarchy in which each
 * key extends its parent's text, for example aac, then aac.identifier, then aac.identifier.device,
 * then aac.identifier.device.anon.
 */
using System;

namespace Nokia.Analytics.Internal.Constants
{
    /// <summary>
    /// Rules for IdentifierConstants constraints
    /// </summary>
    internal static class IdentifierConstants
    {
        #region Properties, public

        internal const Int32 MaximumDeviceIdLength = 128;
        internal const Int32 MaximumRegenerableIdLength = 36;


        /// <summary>
        /// Unlike every other key here, this one carries no aac prefix.
        /// </summary>
        internal const String Identifiers = "ids";
        internal const String Prefix = "aac";
        internal const String Identifier =              "aac.identifier";
        internal const String User =                    "aac.identifier.user";
        internal const String Noa =                     "aac.identifier.user.noa";
        internal const String Device =                  "aac.identifier.device";
        internal const String Application =             "aac.identifier.app";
        internal const String IMEI =                    "aac.identifier.device.imei";
        internal const String DeviceId =                "aac.identifier.device.anon";
        internal const string NokiaDeviceTypeDesignator="aac.identifier.device.ndtd";
        internal const String MobileIdentity =          "aac.identifier.app.anon";
        /// <summary>
        /// A type name rather than a key, so it sits outside the aac hierarchy.
        /// </summary>
        internal const String IdentifierDefaultType =   "string";
        /// <summary>
        /// These three change keys all extend DeviceId's text, so a prefix match on DeviceId also
        /// matches each of them.
        /// </summary>
        internal const String DeviceIdChanged =         "aac.identifier.device.anon.changed";
        internal const String DeviceIdOldValue =        "aac.identifier.device.anon.changed.old";
        internal const String DeviceIdNewValue =        "aac.identifier.device.anon.changed.new";
        internal const Int32  MaximumIdentifierLength = 256;

        #endregion
    }
}
