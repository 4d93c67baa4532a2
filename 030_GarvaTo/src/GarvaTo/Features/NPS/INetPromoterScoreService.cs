using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features.NPS
{
    /// <summary>
    /// Sends satisfaction survey results.
    /// </summary>
    public interface INetPromoterScoreService
    {
        /// <summary>
        /// Raised with an int after a score has been sent.
        /// </summary>
        event Action<int> NpsSent;

        /// <summary>
        /// Submits the NPS [Net Promoter Score].
        /// </summary>
        /// <returns>True if everything is fine and NPS is sent successfully. Otherwise False.</returns>
        Task<bool> Submit(
            int rating,
            string comments,
            string emailAddress,
            Version version,
            string userName = null,
            KeyValuePair<string, string>? parameter1 = null,
            KeyValuePair<string, string>? parameter2 = null);
    }
}
