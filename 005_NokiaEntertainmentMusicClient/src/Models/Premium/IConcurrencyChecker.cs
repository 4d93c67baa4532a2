/*
 * A synchronous check for a non-concurrent session, plus an asynchronous update of its cache.
 */
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Premium
{
    internal interface IConcurrencyChecker
    {
        bool VerifyNonConcurrentSession();
        Task UpdateNonConcurrentSessionCacheAsync();
    }
}
