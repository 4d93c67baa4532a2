using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Types;

namespace Nokia.Music.ViewModels.Mixes
{
    /// <summary>
    /// Mixes model service interface - roles specifically for use with Mixes.
    /// </summary>
    public interface IMixesModel
    {
        /// <summary>
        /// Gets the featured radio stations.
        /// </summary>
        List<Mix> FeaturedRadioStations { get; }

        /// <summary>
        /// Gets the genre radio mix groups.
        /// </summary>
        List<MixGroup> GenreRadioGroups { get; }

        /// <summary>
        /// Gets the category radio mix groups.
        /// </summary>
        List<MixGroup> CategoryRadioGroups { get; }

        /// <summary>
        /// Asynchronously loads mix groups from remote service.
        /// </summary>
        /// <returns> awaitable task that may raise exception. </returns>
        Task LoadMixGroups();
    }
}
