/*
 * Pairs a radio station mix with its downloaded batches of song data.
 */
using System.Collections.Generic;
using Nokia.Music.Types;

namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    public class StationData
    {
        public Mix Station { get; set; }

        public IList<SongData> SongData { get; set; }
    }
}
