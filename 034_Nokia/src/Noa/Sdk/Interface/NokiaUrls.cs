namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// The terms of service and privacy policy addresses of the service, as answered to
    /// RetrieveNokiaUrls (tosUrl and extensions/privacyPolicyUrl of the service query response).
    /// </summary>
    public class NokiaUrls
    {
        public string TermsOfServiceUrl { get; set; }

        public string PrivacyPolicyUrl { get; set; }
    }
}
