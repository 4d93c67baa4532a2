/*
 * Asynchronously builds a sharing link URL from user id, seeds and product id, with one optional
 * client key-value pair.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.Features.Sharing
{
    public interface ISharingLinkModel
    {
        Task<Uri> GetSharingLinkUrlAsync(string userId, SeedCollection seeds, string productId, string customClientKey = null, string customClientValue = null);
    }
}
