using System.Diagnostics;

using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Data.Global;


namespace Nokia.Analytics.Internal.Data
{
    /// <summary>
    /// Contains the data objects that stores all the information that is required by the controller.
    /// </summary>
    internal class DataManager
    {
        #region Fields
        // Keep the global object last since our static constructor needs the clientData member to be defined.
        private readonly ClientData clientData;
        private static readonly GlobalData TheGlobalDataObject; 
        #endregion // Fields

        #region Constructors
        static DataManager()
        {
            TheGlobalDataObject = new GlobalData();
        }

        /// <summary>
        /// Each DataManager has its own ClientData. GlobalData is shared.
        /// </summary>
        public DataManager(ClientInfo clientInfo)
        {
            this.clientData = new ClientData(clientInfo);
        }
        #endregion // Constructors


        #region Properties
        public static GlobalData ProcessGlobalData
        {
            get { return TheGlobalDataObject; }
        }

        public ClientData ClientSpecificData
        {
            get { return this.clientData; }
        }
        #endregion // Properties

        #region Methods

        /// <summary>
        /// Calls to this method are removed at compile time unless FEATURE_UNIT_TEST_HOOKS is
        /// defined.
        /// </summary>
        [Conditional("FEATURE_UNIT_TEST_HOOKS")]
        public static void ClearForTestCode()
        {
            DataManager.ProcessGlobalData.ClearForTestCode();
        }

        #endregion // Methods
    }
}
