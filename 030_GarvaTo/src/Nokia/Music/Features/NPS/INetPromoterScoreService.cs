using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.NPS
{
    /// <summary>
    /// This interface provides access to the NPS service.
    /// </summary>
    public interface INetPromoterScoreService
    {
        /// <summary>
        /// Returns whether the survey answer was submitted; the user name and both extra parameters
        /// are optional.
        /// </summary>
        Task<bool> Submit(int rating, string comments, string emailAddress, Version version, string userName = null,
            KeyValuePair<string, string>? parameter1 = null, KeyValuePair<string, string>? parameter2 = null);
    }
}
