/*
 * Declares an asynchronous, optionally cancellable yes-or-no check for a country code.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music
{
    public interface ICountryResolver
    {
        Task<bool> CheckAvailabilityAsync(string countryCode, CancellationToken? cancellationToken = null);
    }
}
