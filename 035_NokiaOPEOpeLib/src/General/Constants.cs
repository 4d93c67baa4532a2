using System;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// This class contains various application-wide strings used in OpeLib.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// OpeLib logger component specific prefix string
        /// </summary>
        public const String LoggerPath = "OpeLib/Logger-> ";

        /// <summary>
        /// OpeLib OpeHttpManager component specific prefix string
        /// </summary>
        public const String LoggerPathOpeHttpManager = "OpeLib/OpeHttpManager-> ";

        /// <summary>
        /// OpeLib Noa component specific prefix string
        /// </summary>
        public const String LoggerPathOpeNoa = "OpeLib/OpeNoa-> ";

        /// <summary>
        /// OpeLib OpeRequestBuilders component specific prefix string
        /// </summary>
        public const String LoggerPathRequestBuilder = "OpeLib/RequestBuilders-> ";

        /// <summary>
        /// OpeLib OpeResponseParsers component specific prefix string
        /// </summary>
        public const String LoggerPathResponseParser = "OpeLib/ResponseParser-> ";

        /// <summary>
        /// OpeLib OpeException logger component specific prefix string
        /// </summary>
        public const String LoggerPathOpeException = "OpeLib/OpeException-> ";

        /// <summary>
        /// XML namespace of the OPE request and response documents
        /// </summary>
        public const String OPE_NAMESPACE_URI = OpeConfig.OpeNamespace;

        /// <summary>
        /// XML namespace of the NPS elements inside OPE documents
        /// </summary>
        public const String NPS_NAMESPACE_URI = OpeConfig.NpsNamespace;
    }
}
