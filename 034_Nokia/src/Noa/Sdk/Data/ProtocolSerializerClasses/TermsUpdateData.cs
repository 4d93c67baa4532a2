/*
 * Terms acceptance flags shared by the terms query response, the terms info block and the terms
 * update request. TermsInformation holds three booleans that the constructor sets to one value.
 * Each subclass supplies only its element name and starting value, and both response types start
 * from false.
 */
using System.Runtime.Serialization;

namespace Nokia.Noa.Sdk.Data.ProtocolSerializerClasses
{
    [DataContract(Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class TermsInformation : BaseSerializer
    {
        /// <summary>
        /// Backing fields for the general terms, the service-specific terms and the privacy policy,
        /// in that order.
        /// </summary>
        private bool _termsAccepted, _ssTermsAccepted, _ppAccepted;

        internal TermsInformation(bool termsStatus = false)
        {
            _termsAccepted = _ssTermsAccepted = _ppAccepted = termsStatus;
        }

        /// <summary>
        /// Declared first, but Order 2 places it after hasAcceptedTos on the wire.
        /// </summary>
        [DataMember(Order = 2, Name = "hasAcceptedServiceSpecificTos")]
        internal bool HasAcceptedServiceSpecificTos
        {
            get { return _ssTermsAccepted; }
            set { _ssTermsAccepted = value; }
        }

        [DataMember(Order = 1, Name = "hasAcceptedTos")]
        internal bool HasAcceptedTos
        {
            get { return _termsAccepted; }
            set { _termsAccepted = value; }
        }

        [DataMember(Order = 3, Name = "hasAcceptedPrivacyPolicy")]
        internal bool HasAcceptedPrivacyPolicy
        {
            get { return _ppAccepted; }
            set { _ppAccepted = value; }
        }
    }

    [DataContract(Name = "termsQueryResponse", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class TermsQueryResponse : TermsInformation
    {
        public TermsQueryResponse()
            : base(false)
        {
        }
    }

    [DataContract(Name = "termsInfo", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class TermsInfo : TermsInformation
    {
        public TermsInfo()
            : base(false)
        {
        }
    }

    [DataContract(Name = "termsUpdateRequest", Namespace = "http://account.example/schemas/rest/v1_0")]
    internal class TermsUpdateRequest : TermsInformation
    {
        /// <summary>
        /// TermsUpdateRequest(true) marks all three agreements as accepted in a single request.
        /// </summary>
        internal TermsUpdateRequest(bool termsStatus = false)
            : base(termsStatus)
        {
        }
    }
}
