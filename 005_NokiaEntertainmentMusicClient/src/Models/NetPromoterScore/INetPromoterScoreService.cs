/*
 * Submits a rating with comments and an email address, plus up to two optional key-value pairs
 * that default to null; the bool reports the outcome.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.NetPromoterScore
{
    public interface INetPromoterScoreService
    {
        Task<bool> Submit(
            uint rating,
            string comments,
            string emailAddress,
            KeyValuePair<string, string>? parameter1 = null,
            KeyValuePair<string, string>? parameter2 = null);
    }
}
