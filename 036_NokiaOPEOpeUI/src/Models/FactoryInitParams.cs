namespace Nokia.OPE.OpeUI.Models
{
    using OpeLib.Sso;
    using OpeLib.Utilities;

    /// <summary>
    /// OPE UI factory initialization parameters
    /// </summary>
    public class FactoryInitParams
    {
        /// <summary>
        /// Used to build the single sign-on integration.
        /// </summary>
        public ISsoIntegrationFactory SsoIntegrationFactory { get; set; }

        /// <summary>
        /// Supplies the HTTP transport used by the UI.
        /// </summary>
        public IHttpTransportFactory TransportFactory { get; set; }
    }
}
