using System;
using System.Collections.Generic;
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Logging;


namespace Nokia.InAppAnalytics.Internal.Validation
{
    /// <summary>
    /// Helper class to check the validity of the structure holding API method parameters.
    /// </summary>
    internal static class ApiParameterValidation
    {
        /// <summary>
        /// Checks an incoming Analytics_Initialization() call for parameter content validity. Changes made during
        /// the validation processing request are recorded in the result indicator.
        /// Throws exception immediately as this is a programming error by the API user.
        /// </summary>
        /// <param name="clientData" type="DataManager.ClientData">
        /// Data from where to fetch parameters to compare with.
        /// </param>
        /// <typeparam name="AnalyticsInitializationData" type="structure">
        /// Structure holding the API parameters.
        /// </typeparam>
        public static void ThrowExceptionIfInitializationParametersAreDifferent(ClientData clientData,
                                                                   AnalyticsInitializationData initializationData)
        {
            // clientData is dereferenced for logging before its null check, so a null argument
            // fails here with a NullReferenceException.
            LoggingManager.InfoEntry(LogCategory.Validation, "client key: {0}", clientData.Info.ClientKey);

            if (clientData == null)
            {
                throw new ArgumentNullException("clientData");
            }

            if (initializationData == null)
            {
                throw new ArgumentNullException("initializationData");
            }

            // Home MCC+MNC must match exactly, ordinal-like invariant comparison, case included.
            if (string.Compare(initializationData.TelephonyProperties.HomeMccMnc, clientData.EventContainer.Json.Envelope.CommonFields.Home_MCC_MNC, StringComparison.InvariantCulture) != 0)
            {
                throw new Exception(string.Format("Failed to initialize Analytics object with Home MCC + MNC: '{1}'.{0}Analytics object is already initalized with Home MCC + MNC: '{2}'.", System.Environment.NewLine, initializationData.TelephonyProperties.HomeMccMnc, clientData.EventContainer.Json.Envelope.CommonFields.Home_MCC_MNC));
            }

            /* Not Home MCC and Cell MCC are the same -> Cell MCC is set to empty 
             * From TD:
             * Concatenation of the MNC and MCC values for the current cell 
             *    for the mobile device. If the mobile device is currently in home network area and not in roaming,
             *    this is set to empty.*/
            var CellMccMncToCompare = initializationData.TelephonyProperties.CellMccMnc;
            // The same normalisation as on first initialization must be applied, otherwise a
            // non-roaming device would compare its cell code against the stored empty value and
            // always fail.
            if (string.Compare(initializationData.TelephonyProperties.HomeMccMnc, CellMccMncToCompare, StringComparison.InvariantCulture) == 0)
            {
                CellMccMncToCompare = string.Empty;
            }

            if (CellMccMncToCompare != clientData.EventContainer.Json.Envelope.CommonFields.Cell_MCC_MNC)
            {
                throw new Exception(string.Format("Failed to initialize Analytics object with Cell MCC + MNC: '{1}'.{0}Analytics object is already initalized with Cell MCC + MNC: '{2}'.", System.Environment.NewLine, CellMccMncToCompare, clientData.EventContainer.Json.Envelope.CommonFields.Cell_MCC_MNC));
            }

            //We use a non-cs dictionary and thus we need that it is non-null to be in a defind 
            //state for test code. Therefore, if it null at this point, we make it an empty dicionary.
            if (initializationData.Parameters.ClientCustomParameterData == null)
            {
                // Replacing null mutates the caller's data as a side effect of validation.
                initializationData.Parameters.ClientCustomParameterData = new Dictionary<string, object>();
            }

            bool hasCustomParameterChanged = false;
            // Only new keys missing or differing from stored ones fail; stored keys absent from
            // the new call are tolerated.
            foreach (KeyValuePair<string, object> custParam in initializationData.Parameters.ClientCustomParameterData)
            {
                if (!clientData.EventContainer.Json.Envelope.CustomParameters.ContainsKey(custParam.Key) ||
                    !clientData.EventContainer.Json.Envelope.CustomParameters[custParam.Key].Equals(custParam.Value))
                {
                    hasCustomParameterChanged = true;
                    break;
                }
            }

            if (hasCustomParameterChanged)
            {
                var resultString = "Failed to initialize Analytics object with customParameters:";
                foreach (KeyValuePair<string, object> custParam in initializationData.Parameters.ClientCustomParameterData)
                {
                    resultString += " (" + custParam.Key + ", " + custParam.Value + ")";
                }
                resultString += ".\nAnalytics object is already initalized with customParameters:";
                foreach (KeyValuePair<string, object> custParam in clientData.EventContainer.Json.Envelope.CustomParameters)
                {
                    resultString += " (" + custParam.Key + ", " + custParam.Value + ")";
                }
                resultString += ".";

                throw new Exception(resultString);
            }
            
            LoggingManager.InfoExit(LogCategory.Validation, "");

            return;
        }

        /// <summary>
        /// Checks an incoming Analytics_Instantiation() call for parameter content validity.
        /// Throws exception immediately as this is a programming error by the API user.
        /// </summary>
        /// <param name="clientData" type="DataManager.ClientData">
        /// Data from where to fetch parameters to compare with.
        /// </param>
        /// <typeparam name="AnalyticsInstantiationData" type="structure">
        /// Structure holding the API parameters.
        /// </typeparam>
		public static void ThrowExceptionIfInstantiationParametersAreDifferent(ClientData clientData, AnalyticsInstantiationData instantiationData)
		{
		    // Same ordering as initialization: clientData is used before it is null-checked.
		    LoggingManager.InfoEntry(LogCategory.Validation, "client key: {0}", clientData.Info.ClientKey);

		    // Check input data for existence
			if ( clientData == null )
			{
				throw new ArgumentNullException( "clientData" );
			}

			if ( instantiationData == null )
			{
				// The reported parameter name differs from the actual parameter name
				// instantiationData.
				throw new ArgumentNullException( "initializationData" );
			}

            // Validate data
            if (instantiationData.ClientType != clientData.Info.ClientType)
            {
                throw new Exception(string.Format("Failed to instanciate Analytics object with client type: '{1}'.{0}Analytics object is already instanciated with client type: '{2}'.", System.Environment.NewLine, instantiationData.ClientType, clientData.Info.ClientType));
            }

            // Name and version are compared against the envelope, while type is compared against
            // Info.
            if (string.Compare(instantiationData.ClientName, clientData.EventContainer.Json.Envelope.CommonFields.ClientName, StringComparison.InvariantCulture) != 0)
            {
                throw new Exception(string.Format("Failed to instanciate Analytics object with client name: '{1}'.{0}Analytics object is already instanciated with client name: '{2}'.", System.Environment.NewLine, instantiationData.ClientName, clientData.EventContainer.Json.Envelope.CommonFields.ClientName));
            }

            if (string.Compare(instantiationData.ClientVersion, clientData.EventContainer.Json.Envelope.CommonFields.ClientVersion, StringComparison.InvariantCulture) != 0)
            {
				throw new Exception( string.Format( "Failed to instanciate Analytics object with client version: '{1}'.{0}Analytics object is already instanciated with client version: '{2}'.", Environment.NewLine, instantiationData.ClientVersion, clientData.EventContainer.Json.Envelope.CommonFields.ClientVersion ) );
            }

            LoggingManager.InfoExit(LogCategory.Validation, "");
        }
    }
}
