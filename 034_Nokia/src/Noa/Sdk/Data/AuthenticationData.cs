/*
 * Carries the user's sign-in and registration details to the screens and request builders;
 * AccountLinkingRequestData and DigestAuth read the partner, token, username and password fields
 * from it.
 */
namespace Nokia.Noa.Sdk.Data
{
    internal class AuthenticationData
    {
        internal string EmailOrUserName { get; set; }
        internal string Password { get; set; }
        internal string PartnerId { get; set; }
        internal string PartnerName { get; set; }
        internal string ExternalTokenKey { get; set; }
        internal string FirstName { get; set; }
        internal string LastName { get; set; }
        internal string Language { get; set; }
        internal string Gender { get; set; }
        internal bool MarketingConsent { get; set; }
        internal string Country { get; set; }
        internal string DateOfBirth { get; set; }
    }
}
