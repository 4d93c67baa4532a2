/*
 * Asynchronously returns a list of user events through a single method.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Analytics
{
    public interface IBackgroundEventsBatcher
    {
        Task<List<UserEvent>> GetEventsAsync();
    }
}
