/*
 * Loads recent radio stations as mixes, taking a maximum station count from the caller.
 */
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music.Types;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Radio.Recent
{
    public interface IRecentRadioModel
    {
        IList<Mix> LoadRecentRadioStations(int maxStationsToLoad);
    }
}
