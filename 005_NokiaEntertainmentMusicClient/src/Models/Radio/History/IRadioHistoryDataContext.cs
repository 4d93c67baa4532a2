/*
 * Stores one history item, given a cap on the number of items, and reads the stored history back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;

namespace Nokia.Entertainment.Music.Client.Models.Radio.History
{
    internal interface IRadioHistoryDataContext
    {
        Task InsertRadioHistory(int maxItems, RadioHistoryItem historyItem);

        Task<IList<RadioHistoryItem>> ReadRadioHistory();
    }
}
