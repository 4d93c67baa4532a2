/*
 * Starts radio playback from a station, an id, a list of artists, or with no station input through
 * PlayMeAsync. Each call is tagged with a play source and returns a Task of bool that reports the
 * outcome.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Create;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Player;

namespace Nokia.Entertainment.Music.Client.Models.Radio
{
    internal interface IRadioPlayer
    {
        Task<bool> PlayRadioStation(RadioStation radioStation, RadioPlaySource source);

        Task<bool> PlayGarvaToStationById(string id, RadioPlaySource source);

        Task<bool> PlayCreateRadioStation(IList<ICreateArtist> artists, RadioPlaySource source);

        Task<bool> PlayMeAsync(RadioPlaySource source);
    }
}
