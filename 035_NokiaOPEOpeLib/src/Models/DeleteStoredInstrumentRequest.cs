/*
 * Builds the XML request that deletes one stored instrument. The parameterized constructor first
 * validates the session and parameters. It then sets the service id, the purchase session id, a
 * DisabledCards include flag, the customer information and a one-entry StoredInstruments list
 * holding the instrument id.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Nokia.OPE.OpeLib.General;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using Nokia.OPE.OpeLib.RequestInfo;

namespace Nokia.OPE.OpeLib.Models
{
    [XmlRoot(Namespace = "http://payment.example/ope")]
    public class DeleteStoredInstrumentRequest
    {
        public DeleteStoredInstrumentRequest()
        {
        }

        /// <summary>
        /// CheckParameters runs first so the reads below of ServiceId, PurchaseSession.Id and
        /// InstrumentId never meet the missing values it tests for.
        /// </summary>
        public DeleteStoredInstrumentRequest(SessionData sessionData, DeleteCardRequestParams deleteCardReqParams)
        {
            CheckParameters(sessionData, deleteCardReqParams);

            Service = new Service
            {
                Id = sessionData.OpeSettings.ServiceId
            };

            // The new PurchaseSession carries only the session id; its other fields stay null.
            PurchaseSession = new PurchaseSession
            {
                Id = sessionData.PurchaseSession.Id
            };

            IncludeInformation = new IncludeInformation
            {
                DisabledCards = true
            };

            // Reuses the session's CustomerInformation when set; otherwise builds one from the
            // session.
            CustomerInformation = sessionData.CustomerInformation ?? new CustomerInformation(sessionData);

            StoredInstruments = new List<StoredInstrument>
                {
                    new StoredInstrument
                    {
                        Id = deleteCardReqParams.InstrumentId
                    }
                };
        }

        [XmlElement]
        public CustomerInformation CustomerInformation { get; set; }

        [XmlElement]
        public IncludeInformation IncludeInformation { get; set; }

        [XmlElement]
        public PurchaseSession PurchaseSession { get; set; }

        [XmlElement]
        public Service Service { get; set; }

        /// <summary>
        /// XmlArray wraps the entries in a StoredInstruments element, and each item is written as a
        /// StoredInstrument element.
        /// </summary>
        [XmlArray]
        public List<StoredInstrument> StoredInstruments { get; set; }

        /// <summary>
        /// Throws OpeException at the first failure, checking the service id, then the purchase
        /// session id, then the instrument id. Empty strings fail the same way as nulls.
        /// </summary>
        private void CheckParameters(SessionData sessionData, DeleteCardRequestParams deleteCardReqParams)
        {
            if (sessionData == null || string.IsNullOrEmpty(sessionData.OpeSettings.ServiceId))
            {
                throw new OpeException("Unable to create the Service element. OpeServiceId is missing from the SessionData.");
            }

            if (sessionData.PurchaseSession == null || string.IsNullOrEmpty(sessionData.PurchaseSession.Id))
            {
                throw new OpeException("Unable to create the PurchaseSession element. PurchaseSessionIs is missing from the SessionData.");
            }

            if (deleteCardReqParams == null || string.IsNullOrEmpty(deleteCardReqParams.InstrumentId))
            {
                throw new OpeException("Missing required parameter: InstrumentId");
            }
        }
    }
}
