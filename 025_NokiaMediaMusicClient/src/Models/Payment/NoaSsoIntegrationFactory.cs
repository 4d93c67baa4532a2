using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Noa.Sdk.Interface;
using Nokia.OPE.OpeLib.Sso;

namespace Nokia.Media.MusicClient.Models.Payment
{
    /// <summary>
    /// Factory class that creates sso integration.
    /// </summary>
    public class NoaSsoIntegrationFactory : ISsoIntegrationFactory
    {
        #region Properties

        /// <summary>
        /// Gets or sets the noa interface.
        /// </summary>
        /// <value>
        /// The noa interface.
        /// </value>
        [Inject]
        public INoaInterface NoaInterface { get; set; }

        /// <summary>
        /// Gets or sets the nokia account settings.
        /// </summary>
        /// <value>
        /// The nokia account settings.
        /// </value>
        [Inject]
        public INokiaAccountSettings NokiaAccountSettings { private get; set; }

        #endregion

        /// <summary>
        /// Gets the sso integration.
        /// </summary>
        /// <returns>An object of type <see cref="SsoIntegration"/>.</returns>
        public SsoIntegration GetSsoIntegration()
        {
            // A new integration is created on every call. Each one subscribes to sign-in events on
            // the shared interface.
            return new NoaSsoIntegration(this.NoaInterface, this.NokiaAccountSettings);
        }
    }
}
