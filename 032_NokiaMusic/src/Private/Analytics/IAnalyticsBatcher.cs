/*
 * Collects user events, one at a time or as a collection, under a cache limit, and flushes what it
 * holds asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Analytics
{
    public interface IAnalyticsBatcher
    {
        int CacheLimit { get; }

        Task AddAsync(UserEvent userEvent);
        Task AddAsync(ICollection<UserEvent> userEvents);

        Task FlushAsync();
    }
}
