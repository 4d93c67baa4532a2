/*
 * Exposes four read-only strings: culture name, country code, OS version number and phone model.
 */
using Nokia.DeviceHub.Models;

namespace Nokia.DeviceHub.ContentProviders
{
    public interface IAHDownloadParameters
    {
        string CultureName { get; }
        string CountryCode { get; }
        string OsVersionNumber { get; }
        string PhoneModel { get; }
    }
}
