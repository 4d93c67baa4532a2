/*
 * Models the three terms-acceptance flags shared by the terms query response, the terms info block
 * and the terms update request. The Order values, not the declaration order, fix the element
 * order: hasAcceptedTos, then hasAcceptedServiceSpecificTos, then hasAcceptedPrivacyPolicy.
 */
using System.Runtime.Serialization;
namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    [DataContract(Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    partial class TermsInformation : DataClass
    {
        private bool _termsAccepted = false;
        private bool _ssTermsAccepted = false;
        private bool _ppAccepted = false;

        internal TermsInformation(bool termsStatus = false)
        {
            // One status sets all three flags, so an update request accepts or declines everything
            // together; single flags can be changed afterwards through the setters.
            _ppAccepted = _ssTermsAccepted = _termsAccepted = termsStatus;
        }

        [DataMember(Name = "hasAcceptedServiceSpecificTos", Order = 2)]
        internal bool HasAcceptedServiceSpecificTos
        {
            get { return _ssTermsAccepted; }
            set { _ssTermsAccepted = value; }
        }

        [DataMember(Name = "hasAcceptedTos", Order = 1)]
        internal bool HasAcceptedTos
        {
            get { return _termsAccepted; }
            set { _termsAccepted = value; }
        }

        [DataMember(Name = "hasAcceptedPrivacyPolicy", Order = 3)]
        internal bool HasAcceptedPrivacyPolicy
        {
            get { return _ppAccepted; }
            set { _ppAccepted = value; }
        }

    }

    [DataContract(Name = "termsQueryResponse", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TermsQueryResponse : TermsInformation
    {
        /// <summary>
        /// DataContractSerializer does not run constructors when it deserializes, so flags missing
        /// from a response keep their default, false.
        /// </summary>
        public TermsQueryResponse()
            : base(false)
        {
        }
    }

    [DataContract(Name = "termsInfo", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TermsInfo : TermsInformation
    {
        public TermsInfo()
            : base(false)
        {
        }
    }

    [DataContract(Name = "termsUpdateRequest", Namespace = "http://account.nokia.com/schemas/rest/v1_0")]
    class TermsUpdateRequest : TermsInformation
    {
        internal TermsUpdateRequest(bool termsStatus = false)
            : base(termsStatus)
        {
        }
    }
}
