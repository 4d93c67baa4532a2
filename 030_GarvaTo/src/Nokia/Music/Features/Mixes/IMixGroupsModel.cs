/*
 * Loads mix groups of a given type with a requested number of mixes, asynchronously, and exposes
 * the resulting list and a loading flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Views;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Mixes
{
    public interface IMixGroupsModel
    {
        bool IsLoading { get; }
        List<MixGroup> MixGroups { get; }
        Task LoadMixGroups(GroupType groupType, int numberOfMixes);
    }
}
