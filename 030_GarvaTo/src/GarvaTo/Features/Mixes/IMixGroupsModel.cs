/*
 * Initialisable model that loads mix groups of a given GroupType and size, exposing a loading
 * flag, the resulting list and a Reset.
 */
using GarvaTo.Features.Utilities;
using Nokia.Music.Private.Types.Views;
using Nokia.Music.Types;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace GarvaTo.Features.Mixes
{
    public interface IMixGroupsModel : IInitialisable
    {
        bool IsLoading { get; }
        List<MixGroup> MixGroups { get; }
        bool ShowRecommendedMixes { get; set; }
        GroupType GroupType { get; set; }
        int NumberOfMixes { get; set; }
        /// <summary>
        /// updateUi defaults to true when omitted.
        /// </summary>
        Task LoadMixGroups(GroupType groupType, int numberOfMixes, bool updateUi = true);
        void Reset();
    }
}
