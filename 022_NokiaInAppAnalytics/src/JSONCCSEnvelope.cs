using Nokia.InAppAnalytics.Internal;
using System.Runtime.Serialization;
using System.Windows;
using Nokia.InAppAnalytics.Internal.Serialization;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// Mirrors the server's JSON sections storage, logging, server and metrics. After either
    /// constructor or UpdateConfigurationFromServerResponse returns, all four sections are
    /// non-null.
    /// </summary>
    [DataContract()]
    class JSONCCSEnvelope
    {
        public JSONCCSEnvelope ()
        {
            Storage = new JSONCCSStorage();
            Logging = new JSONCCSLogging();
            Server = new JSONCCSServer();
            Metrics = new JSONCCSMetrics();
        }

        public JSONCCSEnvelope(string jsonData)
        {
            // Does not go through the parameterless constructor; every path of the update method
            // assigns all four sections itself.
            UpdateConfigurationFromServerResponse(jsonData);
        }

        /// <summary>
        /// Updates the configuration with the configuration provided by the server
        /// </summary>
        /// <param name="jsonData"></param>
        public void UpdateConfigurationFromServerResponse(string jsonData)
        {
            // Null or empty input yields the defaults instead of an error.
            if (string.IsNullOrEmpty(jsonData))
            {
                ResetMembers();
                return;
            }

            // Sections are taken over as received and any of them may be null. Metrics is covered
            // by the fallback below, the other three by TestMembersAreInitialized.
            JSONCCSEnvelope envelope = NACSerializerFactory.JsonSerializerMicrosoft.Deserialize(jsonData, typeof(JSONCCSEnvelope)) as JSONCCSEnvelope;
            
            if (envelope != null)
            {
                Storage = envelope.Storage;
                Logging = envelope.Logging;
                Server = envelope.Server;
                Metrics = envelope.Metrics ?? new JSONCCSMetrics(null, null, null);
            }
            else
            {
                ResetMembers();
            }
            // Runs only after a deserialized or reset envelope, so a copied section that throws on
            // access is replaced.
            TestMembersAreInitialized();
        }



        [DataMember(Name = "storage")]
        public JSONCCSStorage Storage { get; set; }

        [DataMember(Name = "logging")]
        public JSONCCSLogging Logging { get; set; }

        [DataMember(Name = "server")]
        public JSONCCSServer Server { get; set; }

        [DataMember(Name = "metrics")]
        public JSONCCSMetrics Metrics { get; set; }

        private void ResetMembers()
        {
            Storage = new JSONCCSStorage();
            Logging = new JSONCCSLogging();
            Server = new JSONCCSServer();
            Metrics = new JSONCCSMetrics(null, null, null);
        }

        /// <summary>
        /// Test
        /// </summary>
        private void TestMembersAreInitialized()
        {
            /* Because of cascading data issues, an JSONCCS might be not initialized correctly, making all children unreachable
             * We test every children to make sure they are accessible, and create them when they're not. */
            try
            {
                // Reading a member of a null section throws, and the catch swaps in a default
                // section. Metrics is not checked here.
                var check = Storage.MaximumCacheSize; // try to access a value inside
            }
            catch
            {
                Storage = new JSONCCSStorage();
            }

            try
            {
                var check = Logging.AlwaysAnonymous; // try to access a value inside
            }
            catch
            {
                Logging = new JSONCCSLogging();
            }

            try
            {
                var check = Server.Expiration; // try to access a value inside
            }
            catch
            {
                Server = new JSONCCSServer();
            }
        }
    }
}
