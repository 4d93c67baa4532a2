/*
 * Three ways to get a playlist provider: from a mix, a tag or a radio station.
 * PlaylistProviderFactory implements it.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.AudioAgent
{
    public interface IPlaylistProviderFactory
    {
        IPlaylistProvider ConstructPlaylistFromMix(Mix mix);
        IPlaylistProvider ConstructPlaylistProviderFromTag(TagData tag);
        IPlaylistProvider ConstructRadioStationPlaylistProvider(IRadioStation radioStation);
    }
}
