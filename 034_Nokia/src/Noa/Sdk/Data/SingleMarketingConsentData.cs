using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Noa.Sdk.Data
{
    /// <summary>
    /// SingleMarketingConsent data hold information about ConsentQuery variants.
    /// </summary>
    internal class SingleMarketingConsentData    
    {
        #region PROPERTIES

        /// <summary>
        /// ConsentQueryVariant property holds the appropriate ConsentQueryVariant
        /// </summary>
        internal ConsentType ConsentQueryVariant { get; set; }

        #endregion
    }
}
