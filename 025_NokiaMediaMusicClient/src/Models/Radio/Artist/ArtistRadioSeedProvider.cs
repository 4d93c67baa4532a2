/*
 * Defines a list of seed artists for artist radio, with add and remove events, clearing, and two
 * ways to play the resulting station.
 */
namespace Nokia.Media.MusicClient.Models.Radio.Artist
{
    public delegate void ArtistRadioSeedDelegate(IRadioArtist radioArtist);

    public interface IArtistRadioSeedModel
    {
        event ArtistRadioSeedDelegate Added;

        event ArtistRadioSeedDelegate Removed;

        System.Collections.Generic.IList<IRadioArtist> Artists { get; }

        /// <summary>
        /// Add takes a plain string, while Remove takes an IRadioArtist and returns a bool.
        /// </summary>
        void Add(string radioArtist);

        void Clear();

        /// <summary>
        /// This overload reports its outcome through the two callbacks and returns a task. The
        /// other overload returns nothing.
        /// </summary>
        System.Threading.Tasks.Task Play(System.Action onPlaying, System.Action onFailedToPlay);

        void Play(Nokia.Service.Media.Types.Radio.ICreateRadioStation radioStationData);

        bool Remove(IRadioArtist radioArtist);
    }

    public interface IRadioArtist
    {
        string DisplayImageUrl { get; set; }

        string DisplayName { get; }
    }
}
