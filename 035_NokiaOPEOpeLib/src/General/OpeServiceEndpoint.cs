using System;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// The setting that points OpeLib at a payment service other than the one its environment
    /// names, e.g. this machine's stand-in. When set, every request goes to this base address
    /// (scheme, host and port, e.g. "http://127.0.0.1:8802") instead of the environment's host.
    /// Read from the OPE_SERVICE_BASE_URL environment variable unless set in code.
    /// </summary>
    public static class OpeServiceEndpoint
    {
        /// <summary>
        /// Name of the environment variable read when no base address was set in code.
        /// </summary>
        public const string EnvironmentVariable = "OPE_SERVICE_BASE_URL";

        private static string baseUrl;

        public static string BaseUrl
        {
            get
            {
                var value = baseUrl ?? Environment.GetEnvironmentVariable(EnvironmentVariable);
                return string.IsNullOrEmpty(value) ? null : value.TrimEnd('/');
            }

            set { baseUrl = value; }
        }
    }
}
