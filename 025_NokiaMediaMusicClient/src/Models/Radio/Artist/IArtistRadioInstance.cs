/*
 * Extends a radio instance with a settable list of artist strings.
 */
using Nokia.Media.MusicClient.Models.Radio.Data;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Radio.Artist
{
    public interface IArtistRadioInstance : IRadioInstance
    {
        IList<string> Artists { get; set; }
    }
}
