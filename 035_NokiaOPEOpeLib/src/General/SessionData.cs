using System;
using System.Collections.Generic;
using Nokia.OPE.OpeLib.Models;
using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
using Nokia.OPE.OpeLib.Models.DataTypes.OPE;
using Nokia.OPE.OpeLib.RequestInfo;
using Nokia.OPE.OpeLib.Models.DataTypes.NPS;
using Nokia.OPE.OpeLib.Sso;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// The class to store OpeSettings, which store the client-side settings, 
    /// and PurchaseSession, which stores all information which has been 
    /// returned as part of a purchase, and also SsoIntegration.
    /// </summary>
    public class SessionData
    {
        /// This variable holds all required configuration settings needed during the purchase process.
        public IOpeSettings OpeSettings { get; set; }

        /// This variable holds information related to the purchase process.
        public PurchaseSession PurchaseSession { get; set; }

        /// This variable holds information related to the sso integration. 
        /// It can be used only starting from OPE 4.3 version.
        public SsoIntegration SsoIntegration { get; set; }
       
        /// Information about the consumer, collected via CardContext
        public CustomerInformation CustomerInformation { get; set; }

        /// Information about the consumer, collected via CardContext
        public AddCardCustomerInformation AddCardCustomerInformation { get; set; }

        /// The stored instruments, fetched via CardContext 
        public List<StoredInstrument> StoredInstruments { get; set; }

        /// The operator ID from CardContext
        public String OperatorId { get; set; }

        /// PaymentMethods fetched via CardContext request
        public List<NpsPaymentMethodInformation> PaymentMethods { get; set; }

        /// <summary>
        /// This property holds the response of a CardContext request.
        /// The object stores information about the user and his/her payment 
        /// instruments.
        /// </summary>
        public CardContextResponse CardContextResponse { get; set; }
    }
}
