/*
 * Holds featured stations plus genre and category mix groups, with LoadMixGroups as the
 * asynchronous loading step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Types;

namespace GarvaTo.ViewModels.Mixes
{
	public interface IMixesModel
	{
		List<Mix> FeaturedRadioStations { get; }
		List<MixGroup> GenreRadioGroups { get; }

        List<MixGroup> CategoryRadioGroups { get; }
			
		Task LoadMixGroups();
	}
}
