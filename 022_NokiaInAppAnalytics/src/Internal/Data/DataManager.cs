/*
 * Connects one client's data to process-wide global data. Each DataManager owns its own
 * ClientData, while a single GlobalData, created by the static constructor, is shared through
 * ProcessGlobalData by every instance and by code such as ClientDataSession. Consent changes reach
 * the global data before the client data.
 */
using System.Diagnostics;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Data.Global;

namespace Nokia.InAppAnalytics.Internal.Data
{
    class DataManager
    {
        #region member variables

        private readonly ClientData clientData;
        /// <summary>
        /// One instance for the whole process, shared by every DataManager.
        /// </summary>
        private static readonly GlobalData TheGlobalDataObject;

        #endregion

        #region Public Methods

        public DataManager(ClientInfo clientInfo)
        {
            this.clientData = new ClientData(clientInfo);
        }

        static DataManager()
        {
            TheGlobalDataObject = new GlobalData();
        }

        #endregion

        #region Global Data & Event Handling

        public void HandleConsentStateChanged(AnalyticsConsentStatus consentStatus)
        {
            TheGlobalDataObject.HandleConsentStateChanged(consentStatus);
            this.clientData.HandleConsentStateChanged(consentStatus);
        }

        #endregion

        #region Testing Methods

        /// <summary>
        /// Calls to this method are removed at compile time unless ENABLE_UNIT_TESTING is defined.
        /// </summary>
        [Conditional("ENABLE_UNIT_TESTING")]
        public static void ClearForTestCode()
        {
            ProcessGlobalData.ClearForTestCode();
        }
        #endregion

        #region member access

        public static GlobalData ProcessGlobalData
        {
            get
            {
                return TheGlobalDataObject;
            }
        }

        public ClientData ClientSpecificData
        {
            get
            {
                return this.clientData;
            }
        }

        #endregion
    }
}
