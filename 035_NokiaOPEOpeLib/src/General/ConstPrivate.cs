using System;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// Constants internal to OpeLib's own data contracts.
    /// </summary>
    internal static class ConstPrivate
    {
        /// <summary>
        /// Data contract namespace of the OpeLib enumerations exchanged with the OPE UI.
        /// </summary>
        public const String DataContractNamespace = "http://services.example/opeui/";
    }
}
