/*
 * Holds the client-side consent state for a client data controller as a serializable data member;
 * it starts as a fresh ConsentState and the property reads or replaces it whole.
 */
using Nokia.Analytics.Internal.Data.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using System.Runtime.Serialization;

namespace Nokia.Analytics.Internal.Data.Client
{
    [DataContract]
    class ClientDataPrivacy : DataSubordinate
    {
        private ConsentState consentStatus = new ConsentState();

        public ClientDataPrivacy(ClientData controller) : base((DataController)controller){ }

        [DataMember]
        public ConsentState ConsentStatus
        {
            get
            {
                return this.consentStatus;
            }
            set
            {
                this.consentStatus = value;
            }
        }
    }
}
