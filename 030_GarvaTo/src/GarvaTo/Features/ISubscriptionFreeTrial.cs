/*
 * Requests a free trial for an offering and returns an optional HTTP status code.
 */
using System.Net;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features
{
    public interface ISubscriptionFreeTrial
    {
        Task<HttpStatusCode?> AcquireFreeTrialAsync(Offering offering);
    }
}
