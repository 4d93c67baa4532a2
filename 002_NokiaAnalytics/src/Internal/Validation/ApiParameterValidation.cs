using System;
using System.Collections.Generic;

namespace Nokia.Analytics.Internal.Validation
{
    using Data.Client;

    /// <summary>
    /// Validation class that allows you to validate public Nokia Analytics API calls.
    /// </summary>
    internal static class ApiParameterValidation
    {
        /// <summary>
        /// Method validates whether initialization parameters are the same
        /// </summary>
        /// <param name="clientData">The client data</param>
        /// <param name="initializationData">The initialization data against which the client data will be evaluated for parameter validation</param>
        /// <exception cref="ArgumentNullException"> if clientData or initializationData is NULL</exception>
        /// <exception cref="Exception">if custom parameter in client does not match the one in the initialization data</exception>
        public static void ThrowExceptionIfInitializationParametersAreDifferent(ClientData clientData, AnalyticsInitializationData initializationData)
        {
            if (clientData == null)
            {
                throw new ArgumentNullException("clientData");
            }
            if (initializationData == null)
            {
                throw new ArgumentNullException("initializationData");
            }

            if (initializationData.Parameters.ClientCustomParameterData == null)
            {
                // A null map is replaced in place on the caller's object, so an empty map with no
                // differences is what results.
                initializationData.Parameters.ClientCustomParameterData = new Dictionary<string, object>();
            }

            bool foundAtLeastOneDifference = false;

            foreach (KeyValuePair<string, object> customParameter in initializationData.Parameters.ClientCustomParameterData)
            {
                // Only keys in the new parameters are compared; extra keys already on the client
                // do not count as a difference.
                if (!clientData.EventContainer.Json.Envelope.CustomParameters.ContainsKey(customParameter.Key) || 
                    !clientData.EventContainer.Json.Envelope.CustomParameters[customParameter.Key].Equals(customParameter.Value))
                {
                    foundAtLeastOneDifference = true;
                    break;
                }
            }

            if (foundAtLeastOneDifference)
            {
                // The message lists both parameter sets in full so the mismatch can be seen.
                string errorMessage = "Failed to initialize Analytics object with customParameters:";
                foreach (KeyValuePair<string, object> customParameter in initializationData.Parameters.ClientCustomParameterData)
                {
                    errorMessage += " (" + customParameter.Key + ", " + customParameter.Value + ")";
                }
                errorMessage += ".\nAnalytics object is already initalized with customParameters:";
                foreach (KeyValuePair<string, object> customParameter in clientData.EventContainer.Json.Envelope.CustomParameters)
                {
                    errorMessage += " (" + customParameter.Key + ", " + customParameter.Value + ")";
                }
                errorMessage += ".";

                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Checks the type of the eventtype is one of the supported options
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <exception cref="System.ArgumentException">AnalyticsHandle.EventType is invalid</exception>
        /// <remarks></remarks>
        public static void ThrowExceptionIfInvalidEventType(AnalyticsHandle.EventTypes eventType)
        {
            // Only these three event types are accepted; any other value, including an undefined
            // cast, throws.
            switch (eventType)
            {
                case AnalyticsHandle.EventTypes.ErrorEvent:
                case AnalyticsHandle.EventTypes.ActivityEvent:
                case AnalyticsHandle.EventTypes.PrimaryDataEvent:
                    return;

                default:
                    throw new ArgumentException("AnalyticsHandle.EventType is invalid", "eventType");
            }
        }

        /// <summary>
        /// checks the type of the client is one of the supported options
        /// </summary>
        /// <param name="client">The client.</param>        
        /// <remarks></remarks>
        public static void ThrowExceptionIfInvalidClientType(ClientType client)
        {
            // Only Middleware and Application are accepted.
            switch (client)
            {
                case ClientType.Middleware:
                case ClientType.Application:
                    return;

                default:
                    throw new ArgumentException("ClientType is invalid", "client");
            }
        }
    }
}
