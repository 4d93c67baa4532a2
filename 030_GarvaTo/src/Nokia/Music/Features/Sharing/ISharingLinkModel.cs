using System;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Sharing
{
    /// <summary>
    /// Model for retrieving sharing link
    /// </summary>
    public interface ISharingLinkModel
    {
        /// <summary>
        /// Gets the sharing link.
        /// </summary>
        /// <param name="userId">User unique identifier</param>
        /// <param name="seeds">Various mix types (Artist Mixes, Curated Mixes)</param>
        /// <param name="productId">Product Id used to link to store item</param>
        /// <param name="customClientKey">Optional key to be added as a sharing link parameter</param>
        /// <param name="customClientValue">Optional value to be added as a sharing link parameter</param>
        /// <returns>A <see cref="Task"/> containing the sharing link url</returns>
        Task<Uri> GetSharingLinkUrlAsync(string userId, Nokia.Music.Types.SeedCollection seeds, string productId, string customClientKey = null, string customClientValue = null);
    }
}
