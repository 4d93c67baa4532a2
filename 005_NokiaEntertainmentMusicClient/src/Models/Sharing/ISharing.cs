/*
 * Fills a share request asynchronously through the IDataRequest wrapper.
 */
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Sharing
{
    internal interface ISharing
    {
        Task ConfigureShareRequestAsync(IDataRequest request);
    }
}
