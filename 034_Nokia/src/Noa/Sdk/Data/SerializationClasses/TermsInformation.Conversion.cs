namespace Nokia.Noa.Sdk.Data.SerializationClasses
{
    partial class TermsInformation
    {
        /// <summary>The Windows build's terms answer (ProtocolSerializerClasses) as the account's terms information.</summary>
        public static implicit operator TermsInformation(Nokia.Noa.Sdk.Data.ProtocolSerializerClasses.TermsInformation terms)
        {
            if (terms == null)
            {
                return null;
            }
            return new TermsInformation(false)
            {
                HasAcceptedTos = terms.HasAcceptedTos,
                HasAcceptedServiceSpecificTos = terms.HasAcceptedServiceSpecificTos,
                HasAcceptedPrivacyPolicy = terms.HasAcceptedPrivacyPolicy
            };
        }
    }
}
