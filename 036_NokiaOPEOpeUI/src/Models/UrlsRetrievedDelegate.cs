/*
 * Callback signature that receives the terms URL and the privacy URL as strings.
 */
namespace Nokia.OPE.OpeUI.Models
{
    public delegate void UrlsRetrievedDelegate(string termsUrl, string privacyUrl);
}
